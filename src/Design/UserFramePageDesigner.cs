using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;

namespace DockingFrames.Design {
	/// <summary>
	/// Designer for the <code>UserFramePage</code> type.
	/// </summary>
	public class UserFramePageDesigner : ScrollableControlDesigner {
		
		/// <inheritDoc/>
		public override void Initialize( System.ComponentModel.IComponent component ) {
			base.Initialize( component );
			
			ISelectionService selserv = (ISelectionService)GetService( typeof( ISelectionService ) );
			// Selection changes trigger a repaint so the selection frame appears and disappears.
			selserv.SelectionChanged += new EventHandler( selserv_SelectionChanged );
		}
		
		/// <inheritDoc/>
		public override void InitializeNewComponent( System.Collections.IDictionary defaultValues ) {
			// The caption starts as the designer site name, such as the name given on creation.
			UserFramePage page = (UserFramePage)Control;
			page.Caption = page.Site.Name;
		}
		
		/// <inheritDoc/>
		protected override void Dispose( bool disposing ) {
			// Unhooks the handler from Initialize so a disposed designer no longer repaints on
			// selection changes.
			ISelectionService selserv = (ISelectionService)GetService( typeof( ISelectionService ) );
			selserv.SelectionChanged -= new EventHandler( selserv_SelectionChanged );
			
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Gets the first element of the selection.
		/// </summary>
		private object SelectedComponent {
			get{
				ISelectionService selserv = (ISelectionService)GetService( typeof( ISelectionService ) );
				return selserv.PrimarySelection;
				
			}
		}
		
		/// <inheritDoc/>
		protected override void OnPaintAdornments( PaintEventArgs pe ) {
			base.OnPaintAdornments( pe );
			
			if( SelectedComponent == Control ){
				// The frame is drawn only while the page itself is selected; it is a 6-pixel band
				// inside the client edge.
				ControlPaint.DrawSelectionFrame( pe.Graphics, false, Control.ClientRectangle, Rectangle.Inflate( Control.ClientRectangle, -6, -6 ), Control.BackColor );
			}	
		}
		
		/// <summary>
		/// Invoked each time when the selection has changed.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void selserv_SelectionChanged( object sender, EventArgs e ) {
			Control.Refresh();
		}
	}
}
