using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace DockingFrames.CommandManager{
    /// <summary>
    /// A group of commands, using one command as default action, usually showed in a drop down button
    /// with two parts.
    /// </summary>
    [DefaultEvent( "Click" )]
    public class SplitCommand : GroupCommand, IClickCommand {
        private Keys _shortcut;

        /// <summary>
        /// Fired whenever this command is started.
        /// </summary>
        public event EventHandler Click;

        public override ToolBarCommandControl CreateInstance() {
            return new ToolBarSplitButton( this );
        }

        protected override void Dispose( bool disposing ) {
            if (!DesignMode)
                Shortcuts.Set( null, _shortcut );

            base.Dispose( disposing );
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
            if (Click != null) Click( this, EventArgs.Empty );
        }

        /// <summary>
        /// Gets or sets the shortcut the user can push to run this command.
        /// </summary>
        [Localizable( true )]
        [DefaultValue( typeof( Keys ), "None" )]
        public Keys Shortcut {
            get { return _shortcut; }
            set {
                if (value == _shortcut)
                    return;

                if (value != Keys.None && !Shortcuts.Valid( value ))
                    throw new ArgumentException( "shortcut invalid" );

                if (!DesignMode) {
                    // Same rule as ButtonCommand: release the old key, then claim the new one,
                    // except at design time.
                    Shortcuts.Set( null, _shortcut );
                    Shortcuts.Set( this, value );
                }

                _shortcut = value;

                Notify( UpdateType.Both );
            }
        }

        internal void AcquireShortcut() {
            if (!DesignMode && _shortcut != Keys.None)
                Shortcuts.Set( this, _shortcut );
        }

        public override string ToolTipText {
            get {
                string tooltip = base.ToolTipText;
                // Appends the shortcut in parentheses only when a tip text exists.
                if (tooltip != null && _shortcut != Keys.None) {
                    tooltip += " (" + new KeysConverter().ConvertToString( _shortcut ) + ")";
                }
                return tooltip;
            }
        }
    }
}
