using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using DockingFrames.CommandManager;
using DockingFrames.Properties;

namespace DockingFrames.Design {
	/// <summary>
	/// Designer for the <code>LabelCommand</code> class, can init new components, such that the image
	/// and the text of a command is set.
	/// </summary>
	public class LabelCommandDesigner : ComponentDesigner{
		
		public override void InitializeNewComponent( System.Collections.IDictionary defaultValues ) {
			LabelCommand command = (LabelCommand) Component;
			// Only unset values are filled in, so values from defaultValues or earlier code are
			// kept; the text falls back to the site name.
			if( command.Text == null )
				command.Text = command.Site.Name;
			if( command.Image == null )
				command.Image = Resources.image;	
		}		
	}
}
