using System.ComponentModel.Design;

namespace DockingFrames.Design{
	/// <summary>
	/// Designer for <code>DockManager</code>, behaves like any other component at design-time.
	/// </summary>
	public class DockManagerDesigner : ComponentDesigner{
	}
}
