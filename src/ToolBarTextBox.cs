using System;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;

namespace DockingFrames {

    /// <summary>
    /// Implements a <see cref="TextBox"/> fitting to a <see cref="ToolBarControl"/>.
    /// </summary>
    public class ToolBarTextBox : ToolBarControlHost<TextBox> {

        /// <summary>
        /// The inner TextBox raises its events with itself as sender; these handlers re-raise them
        /// with this host as sender so subscribers see the toolbar item.
        /// </summary>
        public ToolBarTextBox()
            : base() {
            Control.KeyDown += new KeyEventHandler( cmb_KeyDown );
            Control.KeyPress += new KeyPressEventHandler( cmb_KeyPress );
            Control.KeyUp += new KeyEventHandler( cmb_KeyUp );
            Control.TextChanged += new EventHandler( cmb_TextChanged );
        }

        private void cmb_KeyDown(object sender, KeyEventArgs e) {
            if( _keydown != null )
                _keydown( this, e );
        }

        private void cmb_KeyPress(object sender, KeyPressEventArgs e) {
            if( _keypress != null )
                _keypress( this, e );
        }

        private void cmb_KeyUp(object sender, KeyEventArgs e) {
            if( _keyup != null )
                _keyup( this, e );
        }

        private void cmb_TextChanged(object sender, EventArgs e) {
            if( _textchanged != null )
                _textchanged( this, e );
        }

        
        /// <summary>
        /// Hides any inherited Text and reads and writes the hosted TextBox directly, so the host
        /// keeps no copy of its own.
        /// </summary>
        [Localizable( true )]
        public string Text {
            get { return Control.Text; }
            set { Control.Text = value; }
        }

        

        /// <summary>
        /// The designer writes Text only when it is non-empty, so a null and an empty text both
        /// stay out of generated code.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        internal virtual bool ShouldSerializeText() {
            return !string.IsNullOrEmpty( Text );
        }

        /// <summary>
        /// Handlers live in private fields rather than on the inner control, so removing a handler
        /// here never touches the TextBox's own subscriptions.
        /// </summary>
        public event KeyEventHandler KeyDown {
            add { _keydown += value; }
            remove { _keydown -= value; }
        }
        private KeyEventHandler _keydown;

        public event KeyEventHandler KeyUp {
            add { _keyup += value; }
            remove { _keyup -= value; }
        }
        private KeyEventHandler _keyup;


        public event KeyPressEventHandler KeyPress {
            add { _keypress += value; }
            remove { _keypress -= value; }
        }
        private KeyPressEventHandler _keypress;



        public event EventHandler TextChanged {
            add { _textchanged += value; }
            remove { _textchanged -= value; }
        }
        private EventHandler _textchanged;
    }
}
