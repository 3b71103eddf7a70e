using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;

namespace DockingFrames.Design{
	/// <summary>
	/// Designer for the <code>Frame</code> class.
	/// </summary>
	public class FrameDesigner : ParentControlDesigner{
	
		/// <summary>
		/// Creates a new designer
		/// </summary>
		public FrameDesigner(){
			// nothing to do...
		}
		
		/// <inheritDoc/>
		protected override void OnPaintAdornments( PaintEventArgs pe ){
			// Outline the display area, not the client area, so the dashed frame marks where child
			// controls are laid out.
			Rectangle area = Control.DisplayRectangle;
			using( Pen pen = new Pen( SystemColors.ControlDark, 1f ) ){	
				if( DrawGrid )
					ControlPaint.DrawGrid( pe.Graphics, area, GridSize, Control.BackColor );
			
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				pen.DashPattern = new float[]{ 3, 2 };

				// DrawRectangle covers Width+1 by Height+1 pixels, so shrink by one to keep the
				// right and bottom edges visible.
				area.Height--;
				area.Width--;
				pe.Graphics.DrawRectangle( pen, area );
			}
		}
	}
}
