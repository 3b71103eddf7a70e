using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DockingFrames.CommandManager{
	/// <summary>
	/// A Command is the model for something that is likely to be shown within a <see cref="ToolBar"/>.
    /// In other words: a <code>Command</code> defines action, look and behavior of all access controls
    /// to an ApplicationFunction or an action.<br />
    /// <code>Command</code>s can be used to create instances of <code>ToolBarCommandControl</code>.
	/// </summary>
    [DesignTimeVisible(false)]
    [ToolboxItem( false )]
    public abstract class Command : Component{
        /// <summary>
        /// Controls created from this command; each gets notified on changes and is disposed with
        /// it.
        /// </summary>
        private List<ToolBarCommandControl> _instances;
        private bool _autodestroy;
        private string _tooltip;

        /// <summary>
        /// Creates a new <code>ToolBarCommandControl</code> and connects it with this command.
        /// </summary>
        /// <returns>The new instance of <code>ToolBarCommandControl</code>, connected with this command</returns>
        public abstract ToolBarCommandControl CreateInstance();

		private string _description = "";
		private string _category = "Default";
		private string _name = "Command";
		private bool _enabled = true;

		/// <summary>
		/// Creates a new instance of Command.
		/// </summary>
		public Command(){
            _instances = new List<ToolBarCommandControl>();
		}

        [Browsable( false )]
        internal void SetAutoDestroyTrue() {
            _autodestroy = true;
        }

        protected override void Dispose( bool disposing ) {
            // Each Dispose is expected to unsubscribe the control, shrinking the list; otherwise
            // this loop never ends.
            while (disposing && _instances.Count > 0) {
                _instances[0].Owner = null;
                _instances[0].Dispose();
            }

            base.Dispose( disposing );
        }

        protected void Notify( UpdateType type ) {
            foreach (ToolBarCommandControl ctl in _instances)
                ctl.OnUpdate( type );
        }

        internal void Subscribe( ToolBarCommandControl ctl ) {
            if (ctl == null || _instances.Contains( ctl ))
                return;

            _instances.Add( ctl );
        }

        internal void Unsubscribe( ToolBarCommandControl ctl ) {
            _instances.Remove( ctl );
            // An auto-destroy command disposes itself once its last control is gone.
            if (_instances.Count < 1 && _autodestroy) {
                Dispose();
            }
        }

        [Browsable( false )]
        public bool AutoDestroy {
            get { return _autodestroy; }
        }

        /// <summary>
        /// Tells whether to actions can be performed.
        /// </summary>
        [DefaultValue( true )]
		public bool Enabled {
			get { return _enabled; }
            set {
                if (value == _enabled)
                    return;

                _enabled = value;
                // Enabled changes appearance only, so no relayout is needed.
                Notify( UpdateType.Paint );
            }
		}

        /// <summary>
        /// The name of the category this command belongs to.
        /// </summary>
        [DefaultValue( "Default" )]
		public string Category {
            get { return _category; }
            set { _category = value; }
		}

        /// <summary>
        /// The unique name of this command.
        /// </summary>
        [DefaultValue( "Command" )]
		public string Name {
            get { return _name; }
            set { _name = value; }
		}

        /// <summary>
        /// A short description about what this Command is doing.
        /// </summary>
        [DefaultValue( "" )]
        public string Description {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// A text that is shown when the user lets the mouse hover over the command, available
        /// only if the command is shown in an instance that reacts to a mouse.
        /// </summary>
        [Localizable( true )]
        [DefaultValue( null )]
        public string ToolTip {
            get { return _tooltip; }
            set { _tooltip = value; }
        }

        /// <summary>
        /// Gets the text of "created" tooltips. Overridden to modify the text.
        /// </summary>
        [Browsable( false )]
        public virtual string ToolTipText {
            get {
                return _tooltip;
            }
        }

        /// <summary>
        /// Flags: Both is Paint | Layout, 1 | 2 = 3.
        /// </summary>
        public enum UpdateType {
            Paint = 1,
            Layout = 2,
            Both = 3,
        }
	}
}
