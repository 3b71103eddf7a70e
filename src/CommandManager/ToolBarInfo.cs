using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DockingFrames.CommandManager
{
    /// <summary>
    /// Provides a layout and bar for a list of commands.
    /// </summary>
    [ToolboxItem( false )]
    [DesignTimeVisible( false )]
    public class ToolBarInfo : Component
    {
        private DockManager _owner;
        private List<Command> _commands;
        private string _name = "ToolBarInfo";

        /// <summary>
        /// Constructs a new Info, with no commands.
        /// </summary>
        public ToolBarInfo()
        {
            _commands = new List<Command>();
        }

        /// <summary>
        /// Only clears the list; the commands themselves are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _commands.Clear();
            base.Dispose(disposing);
        }

		/// <summary>
		/// Internal so that only code in this assembly decides which manager holds the info.
		/// </summary>
		internal void SetOwner( DockManager owner ){
		    _owner = owner;
		}

        /// <summary>
        /// The manager that holds this info.
        /// </summary>
        [Browsable( false )]
        public DockManager Owner
        {
            get{ return _owner; }
        }

        /// <summary>
        /// The commands that can be manged by this info, there is no explicite ordering.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ), 
          Editor( typeof( global::DockingFrames.Design.CommandCollectionAssociator ), typeof( System.Drawing.Design.UITypeEditor ) ) ]
        public List<Command> Commands
        {
            // The live list is returned, so callers add and remove commands on it directly; the
            // designer serializes its contents.
            get{ return _commands; }
        }
        
        /// <summary>
        /// Name of the info.
        /// </summary>
        [DefaultValue("ToolBarInfo")]
        public string Name
        {
            get{ return _name; }
            set{ _name = value; }
        }
    }
}
