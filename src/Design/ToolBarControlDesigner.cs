using System.ComponentModel.Design;

namespace DockingFrames.Design{
	/// <summary>
	/// Designer for <code>ToolBarControl</code>, behaves like any other component at design-time.
	/// </summary>
	public class ToolBarControlDesigner : ComponentDesigner{
	}
}
