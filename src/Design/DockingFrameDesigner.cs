/*
 * Links a docking frame that has no dock manager, when its designer starts, to the first dock
 * manager among the design host's components.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;

namespace DockingFrames.Design{
	/// <summary>
	/// Designer for the <code>DockingFrame</code> class, like a <code>FrameDesigner</code>, but with more customized behaviors.
	/// </summary>
	public class DockingFrameDesigner : FrameDesigner {
		public override void Initialize(IComponent component) {
			base.Initialize(component);
			DockingFrame frame = (DockingFrame) component;
			if( frame.DockManager != null )
				return;

			IDesignerHost host = (IDesignerHost)GetService( typeof( IDesignerHost ) );
	
			// If the container holds no dock manager, the frame keeps a null manager.
			foreach( IComponent c in host.Container.Components ) {
				DockManager manager = c as DockManager;
				if( manager != null ) {
					frame.DockManager = manager;
					break;
				}
			}	
		}
	}
}
