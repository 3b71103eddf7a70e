using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DockingFrames.Design{
	/// <summary>
	/// Designer for <code>ToolBar</code>, allows to add or remove <code>ToolBarControl</code> subtypes at design-time.<br>
	/// </summary>
	public class ToolBarDesigner : DockingFrameDesigner{
	
		/** support for behavior when user is editing an item */
		private DesignerIMouseControl _mousectl;
		/** support for selection of the sub-items */
		private DesignerSelectionSupport _selsupp;
		/** support for adding sub-items */
		private DesignerSubAdder _subadder;
		/** support for clearing sub-items */
		private DesignerSubClearer _subclearer;
		
		/** the button to add a new control */
		private ToolBarButton _btn = null;
		
		/// <inheritDoc/>
		public override void Initialize( IComponent component ){
			base.Initialize( component );
			
			// create the button, adds OnClick-behavior
			if( _btn == null ){
				_btn = new ToolBarButton();
				_btn.Command.Image = Properties.Resources.newitem;
				_btn.Command.Click += new EventHandler( NewControl_Click );
				_btn.Appearance = Appearance.Image;
			}
			// create the sub-adder, needed to add sub-items
			if( _subadder == null ){
				_subadder = new DesignerSubAdder( this, typeof( ToolBarControl ) );
				_subadder.AddingSubItem += new EventHandler( AddingSubItem );
				_subadder.AddedSubItem += new EventHandler( AddedSubItem );
			}
			// create sub-clearer, needed to clear sub-items
			if( _subclearer == null ){
				_subclearer = new DesignerSubClearer( this );
			}
			// create selection support, needed to select and deselect the sub-items
			if( _selsupp == null ){
				_selsupp = new DesignerSelectionSupport( this );
				_selsupp.SelectionChanged += new EventHandler( UpdateNewItemButton );
				_selsupp.SelectionChanged += new EventHandler( SelectionChanged );
			}
			// create support for behaviors while editing items
			if( _mousectl == null ){
				// The new-item button is the only mouse target, so clicks on it reach the button
				// rather than Control_Click's selection logic.
				_mousectl = new DesignerIMouseControl( this, new IMouseTarget[]{ _btn } );
				_mousectl.MouseDown += new MouseEventHandler( Control_Click );
			}
			
			ToolBar bar = (ToolBar) component;
			bar.LocationChanged += new EventHandler( Bar_LocationChanged );
			// A toolbar with no Guid gets a fresh one, so each toolbar dropped on the designer
			// carries a distinct id.
			if( string.IsNullOrEmpty( bar.Guid ) )
				bar.Guid = Guid.NewGuid().ToString();
		}
		
		/// <inheritDoc/>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if( _btn != null ){
					_btn.Dispose();
					_btn = null;
				}
				if( _subadder != null ){
					_subadder.Dispose();
					_subadder = null;
				}
				if( _subclearer != null ){
					_subclearer.Dispose();
					_subclearer = null;
				}
				if( _selsupp != null ){
					_selsupp.Dispose();
					_selsupp = null;
				}
				if( _mousectl != null ){
					_mousectl.Dispose();
					_mousectl = null;
				}
				
				ToolBar bar = (ToolBar)Component;
				bar.LocationChanged -= new EventHandler( Bar_LocationChanged );
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Invoked each time the NewItem-button is clicked, this method adds a new button.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void NewControl_Click( object sender, EventArgs e ){
			_subadder.AddItem( typeof( ToolBarButton ) );
		}
		
		/// <summary>
		/// Draws a black frame like the <code>ControlPaint.DrawSelectionFrame</code>-method does, but with the OS' colors.
		/// </summary>
		/// <param name="gr">the graphics to draw on</param>
		/// <param name="bounds">the area to frame</param>
		private void DrawSelectionFrame( Graphics gr, Rectangle bounds ){
			// DrawRectangle spans one extra pixel, so shrink by one to keep the frame inside the
			// item's bounds.
			bounds.Width -= 1;
			bounds.Height -= 1;
			
			gr.DrawRectangle( Pens.Black, bounds );
		}
		
		/// <summary>
		/// Invoked each time the owner changes its location.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void Bar_LocationChanged( object sender, EventArgs e ){
			ToolBar bar = (ToolBar) Component;
			Point preferred = bar.Location;
			// The preferred location is the bar's centre line across its thickness.
			if( bar.Vertical )
				preferred.X += bar.Width / 2;
			else
				preferred.Y += bar.Height / 2;
			bar.PreferredLocation = preferred;
		}
		
		/// <summary>
		/// Invoked each time an item has been added.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void AddedSubItem( object sender, EventArgs e ){
			ToolBar bar = (ToolBar) Control;
			// The newest item is the last in the list, and the new-item button was removed
			// beforehand, so the last entry is the added item.
			if( bar.ToolBarControls.Count > 0 )
				_selsupp.PrimarySelection = bar.ToolBarControls[ bar.ToolBarControls.Count-1 ];
			
			// Put the new-item button back at the end after the add finished.
			if( !bar.ToolBarControls.Contains( _btn ) )
				bar.ToolBarControls.Add( _btn );
		}
		
		/// <summary>
		/// Invoked each time an item is about to be added.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void AddingSubItem( object sender, EventArgs e ){
			ToolBar bar = (ToolBar) Control;
			// Take the new-item button out before adding, so the new item is not placed after it
			// and the button is not treated as a real item.
			if( bar.ToolBarControls.Contains( _btn ) )
				bar.ToolBarControls.Remove( _btn );
		}
		
		/// <summary>
		/// Invoked each time the selection changed.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void SelectionChanged( object sender, EventArgs e ){
			((ToolBar) Component).Refresh();
		}
		
		/// <summary>
		/// Invoked each time the selection changed, before the bar repaints.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void UpdateNewItemButton( object sender, EventArgs e ){
			ToolBar bar = (ToolBar) Control;
			// The button is shown only while the bar itself or one of its items is selected; any
			// other selection hides it.
			if( _selsupp.PrimarySelection == bar || bar.ToolBarControls.Contains( _selsupp.PrimarySelection as ToolBarControl )){
				if( !bar.ToolBarControls.Contains( _btn ) )
					bar.ToolBarControls.Add( _btn );
			}
			else{
				if( bar.ToolBarControls.Contains( _btn ) )
					bar.ToolBarControls.Remove( _btn );	
			}
		}
		
		/// <summary>
		/// Invoked each time the user clicked in the control.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments</param>
		private void Control_Click( object sender, MouseEventArgs e ){
			ToolBar bar = (ToolBar) Component;
			
			// Clicking empty space selects the bar; clicking the new-item button leaves the
			// selection alone, because the button handles its own click.
			ToolBarControl control = bar.GetToolBarControlAt( e.X, e.Y );
			if( control == null ){
				_selsupp.PrimarySelection = Component;	
			}
			else{
				if( control != _btn ){
					_selsupp.PrimarySelection = control;
				}
			}
		}
		
		/// <inheritDoc/>
		protected override void OnPaintAdornments( PaintEventArgs pe ){
			ToolBar bar = (ToolBar) Component;
			
			// An empty bar shows the word "Empty" so it stays visible at design time.
			if( bar.ToolBarControls.Count < 1 ){
				DockManager.DefaultRenderer.DrawText( pe, "Empty", bar.CoreRectangle, StringAlignment.Center, bar.Vertical, false );	
			}
			else{
				object sel = _selsupp.PrimarySelection;
				foreach( ToolBarControl control in bar.ToolBarControls ){
					// Overflown items are not drawn in place, so they get no hatch or frame.
					if( !control.Overflown ){
						if( !control.Visible ){
							// mark the hidden item
							using( HatchBrush brush = new HatchBrush( HatchStyle.BackwardDiagonal, Color.Black, Color.Transparent ) ){
								pe.Graphics.FillRectangle( brush, control.Bounds );
							}
						}
						if( control == sel ){
							// show a frame around selected item
							DrawSelectionFrame( pe.Graphics, control.Bounds );
						}
					}
				}
			}
		}
		
		/// <inheritDoc/>
		protected override bool GetHitTest( Point point ){
			ToolBar bar = (ToolBar)Component;
			// The given point is ignored; the current cursor position is converted to client
			// coordinates instead, so callers may pass screen coordinates.
			point = bar.PointToClient( Cursor.Position );
			return bar.GetToolBarControlAt( point.X, point.Y ) != null;
		}
		
		/// <inheritDoc/>
		protected override void OnSetCursor(){
			// Over an item the cursor stays normal so it can be clicked; elsewhere the move cursor
			// shows the bar can be dragged.
			if( GetHitTest( Cursor.Position ) )
				Cursor.Current = Cursors.Default;
			else
				Cursor.Current = Cursors.SizeAll;
		}
		
		/// <inheritDoc/>
		public override System.Collections.ICollection AssociatedComponents{
			get{
				return ((ToolBar)Component).ToolBarControls;
			}
		}
		
		/// <inheritDoc/>
		public override SelectionRules SelectionRules {
			get{
				// Toolbars can be moved but not resized in the designer.
				return SelectionRules.Moveable | SelectionRules.Visible;
			}
		}
		
		/// <inheritDoc/>
		public override DesignerVerbCollection Verbs {
			get{
				DesignerVerbCollection verbs = new DesignerVerbCollection();
				
				// Verbs are rebuilt on every get from the adder and the clearer.
				_subadder.AppendVerbs( verbs );
				_subclearer.AppendVerbs( verbs );
				
				return verbs;
			}
		}
	}
}
