using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
namespace DockingFrames {
    /// <summary>
    /// Base class for toolbars showing ComboBoxes (or subTypes of them).
    /// </summary>
    public abstract class ToolBarComboBoxBase<T>: ToolBarControlHost<T> where T : ComboBox, new () {
        /// <summary>
        /// Creates a new ComboBox-toolbar.
        /// </summary>
        public ToolBarComboBoxBase() {
            // The combo box events are raised again with this toolbar as the sender, so
            // subscribers never see the inner control.
            Control.SelectedIndexChanged += new EventHandler( cmb_SelectedIndexChanged );
            Control.KeyDown += new KeyEventHandler( cmb_KeyDown );
            Control.KeyPress += new KeyPressEventHandler( cmb_KeyPress );
            Control.KeyUp += new KeyEventHandler( cmb_KeyUp );
            Control.TextChanged += new EventHandler( cmb_TextChanged );
        }

        private void cmb_SelectedIndexChanged( object sender, EventArgs e ) {
            if( SelectedIndexChanged != null )
                SelectedIndexChanged( this, e );
        }

        private void cmb_KeyDown( object sender, KeyEventArgs e ) {
            if( KeyDown != null )
                KeyDown( this, e );
        }

        private void cmb_KeyPress( object sender, KeyPressEventArgs e ) {
            if( KeyPress != null )
                KeyPress( this, e );
        }

        private void cmb_KeyUp( object sender, KeyEventArgs e ) {
            if( KeyUp != null )
                KeyUp( this, e );
        }

        private void cmb_TextChanged( object sender, EventArgs e ) {
            if( TextChanged != null )
                TextChanged( this, e );
        }

        /// <summary>
        /// Occurrs when <see cref="SelectedIndex"/> is changed
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Occurrs when <see cref="Text"/> is changed
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// <see cref="System.Windows.Forms.Control.KeyDown"/>
        /// </summary>
        public event KeyEventHandler KeyDown;

        /// <summary>
        /// <see cref="System.Windows.Forms.Control.KeyUp"/>
        /// </summary>
        public event KeyEventHandler KeyUp;

        /// <summary>
        /// <see cref="System.Windows.Forms.Control.KeyPress"/>
        /// </summary>
        public event KeyPressEventHandler KeyPress;

        /// <summary>
        /// Gets the collection of Items of the ComboBox.
        /// </summary>
        [Editor( "System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a, Custom=null", typeof( UITypeEditor ) )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        [Localizable( true )]
        [Category( "Control Properties" )]
        public ComboBox.ObjectCollection Items {
            get {
                return this.Control.Items;
            }
        }

        /// <summary>
        /// <see cref="ComboBox.DropDownStyle"/>
        /// </summary>
        [DefaultValue( ComboBoxStyle.DropDown )]
        public ComboBoxStyle DropDownStyle {
            get {
                return this.Control.DropDownStyle;
            }
            set {
                this.Control.DropDownStyle = value;
            }
        }

        /// <summary>
        /// <see cref="ListControl.SelectedIndex"/>
        /// </summary>
        [DefaultValue( -1 )]
        public int SelectedIndex {
            get {
                return Control.SelectedIndex;
            }
            set {
                Control.SelectedIndex = value;
            }
        }

        /// <summary>
        /// <see cref="ComboBox.Text"/>
        /// </summary>
        [Localizable( true )]
        public string Text {
            get { return Control.Text; }
            set { Control.Text = value; }
        }

        /// <summary>
        /// Tells whether <see cref="Text"/> should be serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual bool ShouldSerializeText() {
            // Text is written to the designer only when it is not empty.
            return !string.IsNullOrEmpty( Text );
        }
    }
}
