using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace DockingFrames.CommandManager{
    /// <summary>
    /// A Command with a state checked and not-checked, and which fires an event if performed
    /// </summary>
    [DefaultEvent( "Click" )]
    public class ButtonCommand : LabelCommand, IClickCommand {
        private bool _istoggle;
        private bool _checked;
        private Keys _shortcut;

        /// <summary>
        /// Fired when the command is started.
        /// </summary>
        public event EventHandler Click;

        public override ToolBarCommandControl CreateInstance() {
            return new ToolBarButton( this );
        }

        protected override void Dispose( bool disposing ) {
            // Releases this command's key so the shortcut no longer runs a disposed command.
            if (!DesignMode)
                Shortcuts.Set( null, _shortcut );

            base.Dispose( disposing );
        }

        /// <summary>
        /// If true, this command has two states: "clicked" and "not clicked". If false, this
        /// command can be said to be atomic.
        /// </summary>
        [DefaultValue( false )]
        public bool IsToggle {
            get { return _istoggle; }
            set {
                _istoggle = value;
                // A non-toggle command can never stay checked.
                if (!value && _checked)
                    Checked = false;
            }
        }

        /// <summary>
		/// true if this command should be displayed differently to indicate
		/// that.
		/// </summary>
        [DefaultValue( false )]
		public bool Checked {
            get { return _checked; }
            set {
                if (value == _checked)
                    return;

                _checked = value;
                Notify( UpdateType.Paint );
            }
		}

        /// <summary>
        /// Invokes all eventhandlers of <see cref="Click"/>.
        /// </summary>
        public void DoClick() {
            OnClick();
        }

        /// <summary>
        /// Invokes all eventhandlers of <see cref="Click"/>.
        /// </summary>
        protected virtual void OnClick() {
            if (Click != null)
                Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// Gets or sets the shortcut the user can push to run this command.
        /// </summary>
        [Localizable( true )]
        [DefaultValue( typeof(Keys), "None" )]
        public Keys Shortcut {
            get { return _shortcut; }
            set {
                if (value == _shortcut)
                    return;

                // Keys.None clears the shortcut and is always accepted.
                if (value != Keys.None && !Shortcuts.Valid( value ))
                    throw new ArgumentException( "shortcut invalid" );

                if (!DesignMode) {
                    // Frees the old key before claiming the new one; design mode leaves the global
                    // table untouched.
                    Shortcuts.Set( null, _shortcut );
                    Shortcuts.Set( this, value );
                }

                _shortcut = value;

                Notify( UpdateType.Both );
            }
        }

        internal void AcquireShortcut() {
            if (!DesignMode && _shortcut != Keys.None) {
                Shortcuts.Set( this, _shortcut );
            }
        }

        public override string ToolTipText {
            get {
                string tooltip = base.ToolTipText;
                if (tooltip != null && _shortcut != Keys.None) {
                    // Appends the shortcut in parentheses only when a tip text exists.
                    tooltip += " (" + new KeysConverter().ConvertToString( _shortcut ) + ")";
                }
                return tooltip;
            }
        }

        private static string GetShortcutString( Keys shortcut ) {
            return TypeDescriptor.GetConverter( typeof( Keys ) ).ConvertToString( shortcut );
        }

    }
}
