using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace DockingFrames.Design{
	/// <summary>
	/// A designer doing nothing, just be sure no menu or grid is shown.<br>
	/// The usage of this designer should be avoided if possible as it could lead to
	/// weird behavior which can not be described.
	/// </summary>
	public class VoidDesigner : ControlDesigner {
		
		/// <inheritDoc/>
		protected override void OnPaintAdornments( PaintEventArgs pe ) {
			// nothing to do
		}
	}
}
