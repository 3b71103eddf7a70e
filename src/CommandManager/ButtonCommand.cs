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
        private EventHandler InnerClick;

        /// <summary>
        /// Fired when the command is started.
        /// </summary>
        public event EventHandler Click {
            // Lock-free add: retries until no other thread replaced the handler list in between.
            add {
            	EventHandler prev, next;
            	do {
            		prev = InnerClick;
            		next = (EventHandler) Delegate.Combine(prev, value);
            	} while (prev != System.Threading.Interlocked.CompareExchange(ref InnerClick, next, prev));
            }
            remove {
            	EventHandler prev, next;
            	do {
            		prev = InnerClick;
            		next = (EventHandler) Delegate.Remove(prev, value);
            	} while (prev != System.Threading.Interlocked.CompareExchange(ref InnerClick, next, prev));
            }
        }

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
            // Copy is not taken, so a handler removed between check and call on another thread
            // could cause a null call.
            if (InnerClick != null)
                InnerClick( this, EventArgs.Empty );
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

        internal void AquireShortcut() {
            if (!DesignMode && _shortcut != Keys.None) {
                Shortcuts.Set( this, _shortcut );
            }
        }

        public override string ToolTipText {
            get {
                string tooltip = base.ToolTipText;
                if (tooltip != null && _shortcut != Keys.None) {
                    // E.g. tip "Save" with Ctrl+S gives "Save (Ctrl+S)"; no tip stays null even
                    // with a shortcut.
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
