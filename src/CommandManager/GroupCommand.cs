using System.Collections.Generic;
using System.ComponentModel;

namespace DockingFrames.CommandManager{
    /// <summary>
    /// A container for several other commands, toolbars will show a DropDownButton
    /// for this command.
    /// </summary>
    [Designer( typeof( DockingFrames.Design.GroupCommandDesigner ) )]
    public class GroupCommand : LabelCommand{
		
		private List<Command> _commands;

        public GroupCommand()
            : base() {
            _commands = new List<Command>();
        }

        protected override void Dispose( bool disposing ) {
            // Child commands are disposed with the group and removed one by one.
            while (disposing && _commands.Count > 0) {
                _commands[0].Dispose();
                _commands.RemoveAt( 0 );
            }
            base.Dispose( disposing );
        }

        public override ToolBarCommandControl CreateInstance() {
            return new ToolBarDropDownButton( this );
        }

        /// <summary>
		/// All subordinated commands.
		/// </summary>
        [Editor( typeof( DockingFrames.Design.SearcherEditor ), typeof( System.Drawing.Design.UITypeEditor ) ) ]
        public List<Command> Commands{
			get{ return _commands; }
		}
	}
}
