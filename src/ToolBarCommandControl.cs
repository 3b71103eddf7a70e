using System;
using System.Windows.Forms;
using DockingFrames.CommandManager;
using System.ComponentModel;

namespace DockingFrames{
	/// <summary>
    /// Represents a <see cref="ToolBarControl"/> that has a <see cref="Command"/>
    /// </summary>
    public abstract class ToolBarCommandControl : ToolBarControl
    {
        /// <summary>
        /// The actual <see cref="Command"/> for this field.
        /// </summary>
        private Command _command;

        /// <summary>
        /// Creates an empty instance of <see cref="Command"/> for this control.
        /// </summary>
        /// <returns>The command</returns>
        protected abstract Command CreateCommand();

        /// <summary>
        /// Creates a new field
        /// </summary>
        public ToolBarCommandControl()
            : this( null )
        {
        }

        /// <summary>
        /// Creates a new field
        /// </summary>
        /// <param name="command">The command for this field, can be <c>null</c></param>
        public ToolBarCommandControl( Command command )
        {
            // A command made here is marked to be destroyed automatically because no caller holds
            // it; a command that is passed in is kept as it is. CreateCommand runs before the
            // subclass constructor bodies, so overrides must not depend on subclass fields.
            if( command == null ){
                _command = CreateCommand();
                _command.SetAutoDestroyTrue();
            }
            else
                _command = command;

            // Subscribing is what delivers OnUpdate calls; Dispose undoes it, even when disposing
            // is false.
            _command.Subscribe( this );
        }

        protected override void Dispose( bool disposing )
        {
            _command.Unsubscribe( this );
            base.Dispose( disposing );
        }

        /// <summary>
        /// Called when this control should perform updates in
        /// its user interface.
        /// </summary>
        /// <param name="type">The type of updates that are needed</param>
        protected internal virtual void OnUpdate( Command.UpdateType type )
        {
            // The update type is a set of flags, so one update can ask for both a layout and a
            // repaint.
            if( ( type & Command.UpdateType.Layout ) != 0 ){
                PerformLayout();
            }
            if( ( type & Command.UpdateType.Paint ) != 0 ){
                Refresh();
            }
        }

        protected override void OnMouseHover( EventArgs e )
        {
            base.OnMouseHover( e );
            if( Owner != null )
                Owner.SetToolTip( this );
        }

        protected override void OnVisibleChanged( EventArgs e )
        {
            base.OnVisibleChanged( e );
            // Any change of visibility removes this control's tooltip from the owner.
            if( Owner != null )
                Owner.ResetToolTip( this );
        }

        protected override void OnOwnerChanging( EventArgs e )
        {
            base.OnOwnerChanging( e );
            // The tooltip is reset while the old owner is still set, before the owner changes.
            if( Owner != null )
                Owner.ResetToolTip( this );
        }

        protected override void OnMouseLeave( EventArgs e )
        {
            base.OnMouseLeave( e );
            if( Owner != null )
                Owner.ResetToolTip( this );
        }

        /// <summary>
        /// Gets the command of this field
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public Command Command
        {
            get
            {
                return _command;
            }
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override bool Enabled
        {
            // Enabled is passed straight through to the command, so every control sharing one
            // command is enabled or disabled together; the attribute stops the designer from
            // saving it twice.
            get
            {
                return _command.Enabled;
            }
            set
            {
                _command.Enabled = value;
            }
        }
    }

}
