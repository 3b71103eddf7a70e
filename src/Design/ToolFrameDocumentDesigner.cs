using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace DockingFrames.Design {
	/// <summary>
	/// A designer for the <code>ToolFrame</code>, allows to drag controls to a <code>ToolFrame</code>.<br>
	/// </summary>
	public class ToolFrameDocumentDesigner : DocumentDesigner {
		
	}
}
