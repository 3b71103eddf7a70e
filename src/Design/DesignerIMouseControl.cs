using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DockingFrames.Design{
	/// <summary>
	/// Passes the mouse events of a designed control at design-time to a set of <code>IMouseTarget</code>s,
	/// the same way the frame does at run-time, such that these targets can be clicked in the designer.
	/// </summary>
	public class DesignerIMouseControl : IDisposable{
		
		/** the designed control */
		private Control _control;
		/** the targets that get the mouse events */
		private IMouseTarget[] _targets;
		/** the target under the mouse */
		private IMouseTarget _hover = null;
		/** the target that was pressed and has the mouse until release */
		private IMouseTarget _pressed = null;
		
		/// <summary>
		/// Invoked each time the mouse is pressed over the control, the location is in client coordinates.
		/// </summary>
		public event MouseEventHandler MouseDown;
		
		/// <summary>
		/// Creates a new mouse control.
		/// </summary>
		/// <param name="designer">the designer of the control, must already be initialized</param>
		/// <param name="targets">the targets, their bounds are in client coordinates of the control</param>
		public DesignerIMouseControl( ControlDesigner designer, IMouseTarget[] targets ){
			_control = designer.Control;
			_targets = targets;
			
			_control.MouseDown += new MouseEventHandler( Control_MouseDown );
			_control.MouseMove += new MouseEventHandler( Control_MouseMove );
			_control.MouseUp += new MouseEventHandler( Control_MouseUp );
			_control.MouseLeave += new EventHandler( Control_MouseLeave );
		}
		
		/// <summary>
		/// Stops listening to the control.
		/// </summary>
		public void Dispose(){
			if( _control != null ){
				_control.MouseDown -= new MouseEventHandler( Control_MouseDown );
				_control.MouseMove -= new MouseEventHandler( Control_MouseMove );
				_control.MouseUp -= new MouseEventHandler( Control_MouseUp );
				_control.MouseLeave -= new EventHandler( Control_MouseLeave );
				_control = null;
			}
		}
		
		/// <summary>
		/// Gets the visible and enabled target at <code>location</code>.
		/// </summary>
		/// <param name="location">a point in client coordinates</param>
		/// <returns>the target or null</returns>
		private IMouseTarget GetTargetAt( Point location ){
			foreach( IMouseTarget target in _targets ){
				if( target.Visible && target.Enabled && target.Bounds.Contains( location ) )
					return target;
			}
			return null;
		}
		
		/// <summary>
		/// Converts <code>e</code> into the coordinates of <code>target</code>.
		/// </summary>
		/// <param name="e">the event in client coordinates</param>
		/// <param name="target">the target that gets the event</param>
		/// <returns>the event in the target's coordinates</returns>
		private MouseEventArgs ToTarget( MouseEventArgs e, IMouseTarget target ){
			Point location = target.Bounds.Location;
			return new MouseEventArgs( e.Button, e.Clicks, e.X - location.X, e.Y - location.Y, e.Delta );
		}
		
		/// <summary>
		/// Sets the target under the mouse, the old one gets <code>MouseLeave</code>, the new one <code>MouseEnter</code>.
		/// </summary>
		/// <param name="target">the new target, can be null</param>
		private void SetHover( IMouseTarget target ){
			if( target == _hover )
				return;
			
			if( _hover != null )
				_hover.MouseLeave( EventArgs.Empty );
			_hover = target;
			if( _hover != null )
				_hover.MouseEnter( EventArgs.Empty );
		}
		
		/// <summary>
		/// Invoked each time the mouse is pressed over the control.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments</param>
		private void Control_MouseDown( object sender, MouseEventArgs e ){
			if( MouseDown != null )
				MouseDown( this, e );
			
			IMouseTarget target = GetTargetAt( e.Location );
			if( target != null ){
				_pressed = target;
				target.MouseDown( ToTarget( e, target ) );
			}
		}
		
		/// <summary>
		/// Invoked each time the mouse moves over the control.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments</param>
		private void Control_MouseMove( object sender, MouseEventArgs e ){
			// A pressed target keeps the mouse, even when the mouse is not over it.
			if( _pressed != null ){
				_pressed.MouseMove( ToTarget( e, _pressed ) );
			}
			else{
				SetHover( GetTargetAt( e.Location ) );
				if( _hover != null )
					_hover.MouseMove( ToTarget( e, _hover ) );
			}
		}
		
		/// <summary>
		/// Invoked each time the mouse is released over the control.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments</param>
		private void Control_MouseUp( object sender, MouseEventArgs e ){
			// Only the target that got the press gets the release, as in the frame at run-time.
			IMouseTarget target = _pressed;
			_pressed = null;
			if( target != null )
				target.MouseUp( ToTarget( e, target ) );
			
			SetHover( GetTargetAt( e.Location ) );
		}
		
		/// <summary>
		/// Invoked each time the mouse leaves the control.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void Control_MouseLeave( object sender, EventArgs e ){
			SetHover( null );
		}
	}
}
