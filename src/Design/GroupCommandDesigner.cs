using System.Collections.Generic;
using DockingFrames.CommandManager;
using System.ComponentModel.Design;

namespace DockingFrames.Design {
	/// <summary>
	/// Designer for <code>GroupCommand</code>, can add "sub-commands".
	/// </summary>
	public class GroupCommandDesigner : LabelCommandDesigner {
		public override System.Collections.ICollection AssociatedComponents {
			get {
				// The sub-commands are associated components, so copy and delete in the designer
				// also take them along.
				return ((GroupCommand)Component).Commands;	
			}
		}
	}
}
