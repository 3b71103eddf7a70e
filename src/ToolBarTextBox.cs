/*
 * Hosts a WinForms TextBox as a toolbar control and re-raises its KeyDown, KeyPress, KeyUp and
 * TextChanged events from the wrapper. Subscribers therefore receive the ToolBarTextBox as sender
 * instead of the inner TextBox. Text reads and writes the hosted box directly.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;

namespace DockingFrames {

    /// <summary>
    /// Implements a <see cref="TextBox"/> fitting to a <see cref="ToolBarControl"/>.
    /// </summary>
    public class ToolBarTextBox : ToolBarControlHost<TextBox> {

        public ToolBarTextBox()
            : base() {
            // Handlers are attached once, and each forwards its event only when the wrapper's own
            // event has subscribers.
            Control.KeyDown += new KeyEventHandler( textBox_KeyDown );
            Control.KeyPress += new KeyPressEventHandler( textBox_KeyPress );
            Control.KeyUp += new KeyEventHandler( textBox_KeyUp );
            Control.TextChanged += new EventHandler( textBox_TextChanged );
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e) {
            if( KeyDown != null )
                KeyDown( this, e );
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e) {
            if( KeyPress != null )
                KeyPress( this, e );
        }

        private void textBox_KeyUp(object sender, KeyEventArgs e) {
            if( KeyUp != null )
                KeyUp( this, e );
        }

        private void textBox_TextChanged(object sender, EventArgs e) {
            if( TextChanged != null )
                TextChanged( this, e );
        }

        
        /// <summary>
        /// The text of the hosted TextBox.
        /// </summary>
        [Localizable( true )]
        public string Text {
            get { return Control.Text; }
            set { Control.Text = value; }
        }

        

        /// <summary>
        /// Named by the ShouldSerialize pattern, so the designer writes Text into generated code
        /// only when it is non-empty.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        internal virtual bool ShouldSerializeText() {
            return !string.IsNullOrEmpty( Text );
        }

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        public event KeyPressEventHandler KeyPress;

        public event EventHandler TextChanged;
    }
}
