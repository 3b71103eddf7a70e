using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
namespace DockingFrames {
	/// <summary>
	/// represents a window with a border and a caption, the base of every frame and menu
	/// </summary>
	/// The border and the caption surround the core of the frame, where its content is shown.
	/// A frame can leave its parent and float in its own <see cref="T:DockingFrames.FloatingForm"/>.
	/// Elements painted by the frame itself, such as buttons, are <see cref="T:DockingFrames.IMouseTarget"/>s:
	/// the frame hands them the mouse and the paint events.
	public class Frame : Control {
		private bool _hasborder = true;
		private int _borderstrength = 1;
		private bool _hascaption = true;
		private int _captionheight = 18;
		private FloatingForm _floatingform;
		/// <summary>
		/// the target under the mouse, and the target that got the last press until it is released
		/// </summary>
		private IMouseTarget _hover, _captured;
		private DragCode _drag = DragCode.None;
		private Point _dragstart;
		public Frame() {
			SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true );
			_floatingform = new FloatingForm();
			_floatingform.LocationChanged += new EventHandler( _floatingform_LocationChanged );
		}
		protected override void Dispose( bool disposing ) {
			if( disposing && _floatingform != null ) {
				// The window would dispose this frame with its children, so the frame leaves it first.
				FloatingForm form = _floatingform;
				_floatingform = null;
				if( Parent == form ) {
					form.Controls.Remove( this );
				}
				form.LocationChanged -= new EventHandler( _floatingform_LocationChanged );
				form.Dispose();
			}
			base.Dispose( disposing );
		}
		private void _floatingform_LocationChanged( object sender, EventArgs e ) {
			if( FloatLocationChanged != null ) {
				FloatLocationChanged( this, EventArgs.Empty );
			}
		}
		/// <summary>
		/// occurs when the window of the floating frame moved
		/// </summary>
		public event EventHandler FloatLocationChanged;
		#region decoration
		/// <summary>
		/// gets or sets a value indicating a border is drawn around the frame
		/// </summary>
		[DefaultValue( true )]
		public bool HasBorder {
			get {
				return _hasborder;
			}
			set {
				if( value == _hasborder ) {
					return;
				}
				_hasborder = value;
				OnDecorationChanged();
			}
		}
		/// <summary>
		/// gets or sets the width of the border
		/// </summary>
		[DefaultValue( 1 )]
		public int BorderStrength {
			get {
				return _borderstrength;
			}
			set {
				if( value == _borderstrength ) {
					return;
				}
				_borderstrength = value;
				OnDecorationChanged();
			}
		}
		/// <summary>
		/// gets or sets a value indicating a caption is drawn above the core
		/// </summary>
		[DefaultValue( true )]
		public bool HasCaption {
			get {
				return _hascaption;
			}
			set {
				if( value == _hascaption ) {
					return;
				}
				_hascaption = value;
				OnDecorationChanged();
			}
		}
		/// <summary>
		/// gets or sets the height of the caption
		/// </summary>
		[DefaultValue( 18 )]
		public int CaptionHeight {
			get {
				return _captionheight;
			}
			set {
				if( value == _captionheight ) {
					return;
				}
				_captionheight = value;
				OnDecorationChanged();
			}
		}
		private void OnDecorationChanged() {
			PerformLayout();
			FitFloatingForm();
			Invalidate();
		}
		/// <summary>
		/// converts an area into its core or back
		/// </summary>
		/// <param name="area">the area to convert</param>
		/// <param name="outer">false to get the core inside <paramref name="area"/>, true to get the area whose core is <paramref name="area"/></param>
		/// <returns>the converted area</returns>
		protected Rectangle ConvertArea( Rectangle area, bool outer ) {
			int border = _hasborder ? _borderstrength : 0;
			int caption = _hascaption ? _captionheight : 0;
			if( outer ) {
				return new Rectangle( area.X - border, area.Y - border - caption, area.Width + 2 * border, area.Height + 2 * border + caption );
			}
			return new Rectangle( area.X + border, area.Y + border + caption,
				Math.Max( 0, area.Width - 2 * border ), Math.Max( 0, area.Height - 2 * border - caption ) );
		}
		/// <summary>
		/// gets the bounds of the core, the area inside border and caption
		/// </summary>
		[Browsable( false )]
		public Rectangle CoreRectangle {
			get {
				return ConvertArea( ClientRectangle, false );
			}
		}
		/// <summary>
		/// gets or sets the size of the core; setting it resizes the frame
		/// </summary>
		public virtual Size CoreSize {
			get {
				return CoreRectangle.Size;
			}
			set {
				Size = ConvertArea( new Rectangle( Point.Empty, value ), true ).Size;
			}
		}
		public override Rectangle DisplayRectangle {
			get {
				return CoreRectangle;
			}
		}
		/// <summary>
		/// converts a point relative to the core into client coordinates
		/// </summary>
		public Point PointToCore( Point p ) {
			Point core = CoreRectangle.Location;
			return new Point( p.X + core.X, p.Y + core.Y );
		}
		/// <summary>
		/// converts a point in client coordinates into a point relative to the core
		/// </summary>
		public Point PointFromCore( Point p ) {
			Point core = CoreRectangle.Location;
			return new Point( p.X - core.X, p.Y - core.Y );
		}
		#endregion
		#region floating
		/// <summary>
		/// gets the window in which this frame floats
		/// </summary>
		[Browsable( false )]
		public FloatingForm FloatingForm {
			get {
				return _floatingform;
			}
		}
		/// <summary>
		/// gets a value indicating the frame floats in its own window
		/// </summary>
		[Browsable( false )]
		public bool IsFloating {
			get {
				return _floatingform != null && Parent == _floatingform;
			}
		}
		/// <summary>
		/// gets the form owning this frame
		/// </summary>
		[Browsable( false )]
		public Form OwnerForm {
			get {
				if( IsFloating ) {
					return _floatingform.Owner;
				}
				return FindForm();
			}
		}
		/// <summary>
		/// puts the frame into its own window, which shows and hides with the frame
		/// </summary>
		/// <param name="owner">the form owning the window</param>
		public void MakeFloat( Form owner ) {
			// Hidden first, so that the next Show shows the window.
			Visible = false;
			_floatingform.Owner = owner;
			// The window gets its handle first, so that the frame's handle goes into it as it is.
			IntPtr handle = _floatingform.Handle;
			Parent = _floatingform;
			Location = Point.Empty;
			FitFloatingForm();
		}
		/// <summary>
		/// sizes an auto-sized floating frame, and its window after it
		/// </summary>
		private void FitFloatingForm() {
			if( IsFloating ) {
				if( AutoSize ) {
					Size = GetPreferredSize( new Size( Int16.MaxValue, Int16.MaxValue ) );
				}
				_floatingform.ClientSize = Size;
			}
		}
		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified ) {
			// A floating frame has no parent that could tell it its size.
			if( IsFloating && AutoSize ) {
				Size size = GetPreferredSize( new Size( Int16.MaxValue, Int16.MaxValue ) );
				width = size.Width;
				height = size.Height;
			}
			base.SetBoundsCore( x, y, width, height, specified );
		}
		protected override void SetVisibleCore( bool value ) {
			// The window shows before and hides after the frame, so that the frame tells its
			// new visibility when VisibleChanged is raised.
			if( value && IsFloating ) {
				_floatingform.Show();
			}
			base.SetVisibleCore( value );
			if( !value && IsFloating ) {
				_floatingform.Hide();
			}
		}
		protected override void OnParentChanged( EventArgs e ) {
			base.OnParentChanged( e );
			if( _floatingform != null && !IsFloating && _floatingform.Visible ) {
				_floatingform.Hide();
			}
			TakeMouse();
		}
		protected override void OnVisibleChanged( EventArgs e ) {
			base.OnVisibleChanged( e );
			TakeMouse();
		}
		protected override void OnMouseCaptureChanged( EventArgs e ) {
			base.OnMouseCaptureChanged( e );
			// The loss of a grab may be told only after the frame took the mouse anew.
			if( !Capture ) {
				TakeMouse();
			}
		}
		/// <summary>
		/// takes the mouse anew while a drag goes on, so that the drag goes on in a new parent
		/// </summary>
		/// Under X a window loses the pointer grab when it changes its parent or hides, without
		/// Capture telling it at once, and only a shown window can take the grab.
		private void TakeMouse() {
			if( ( _captured != null || _drag != DragCode.None ) && ( MouseButtons & MouseButtons.Left ) != 0 && Visible ) {
				Capture = false;
				Capture = true;
			}
		}
		protected override void OnHandleCreated( EventArgs e ) {
			base.OnHandleCreated( e );
			// Text is measured once there is a handle.
			FitFloatingForm();
		}
		protected override void OnSizeChanged( EventArgs e ) {
			base.OnSizeChanged( e );
			if( IsFloating ) {
				_floatingform.ClientSize = Size;
			}
		}
		#endregion
		#region painting
		/// <summary>
		/// repaints a part of the frame
		/// </summary>
		/// <param name="bounds">the part to repaint, in client coordinates</param>
		public void Refresh( Rectangle bounds ) {
			Invalidate( bounds );
			Update();
		}
		protected override void OnPaintBackground( PaintEventArgs pevent ) {
			base.OnPaintBackground( pevent );
			OnCorePaintBackground( pevent );
		}
		/// <summary>
		/// paints the background of the core
		/// </summary>
		protected virtual void OnCorePaintBackground( PaintEventArgs pevent ) {
		}
		protected override void OnPaint( PaintEventArgs e ) {
			OnCorePaint( e );
			base.OnPaint( e );
		}
		/// <summary>
		/// paints the content of the core
		/// </summary>
		protected virtual void OnCorePaint( PaintEventArgs e ) {
		}
		/// <summary>
		/// paints a target over its bounds, the target paints at its own client rectangle
		/// </summary>
		protected void PaintControl( IMouseTarget target, PaintEventArgs e ) {
			Rectangle bounds = target.Bounds;
			Rectangle clip = Rectangle.Intersect( e.ClipRectangle, bounds );
			if( clip.Width <= 0 || clip.Height <= 0 ) {
				return;
			}
			clip.Offset( -bounds.X, -bounds.Y );
			GraphicsState state = e.Graphics.Save();
			try {
				e.Graphics.SetClip( bounds, CombineMode.Intersect );
				e.Graphics.TranslateTransform( bounds.X, bounds.Y );
				target.Paint( new PaintEventArgs( e.Graphics, clip ) );
			} finally {
				e.Graphics.Restore( state );
			}
		}
		#endregion
		#region mouse
		/// <summary>
		/// gets the target at a point
		/// </summary>
		/// <param name="x">x in client coordinates</param>
		/// <param name="y">y in client coordinates</param>
		/// <returns>the target or null</returns>
		protected virtual IMouseTarget GetMouseTargetAt( int x, int y ) {
			return null;
		}
		/// <summary>
		/// tells what a press at a point where there is no target starts
		/// </summary>
		protected virtual DragCode GetDragCode( int x, int y ) {
			if( HasCaption ) {
				int border = _hasborder ? _borderstrength : 0;
				if( new Rectangle( border, border, Width - 2 * border, _captionheight ).Contains( x, y ) ) {
					return DragCode.Move;
				}
			}
			return DragCode.None;
		}
		/// <summary>
		/// called for each move of the mouse while a drag goes on
		/// </summary>
		/// <param name="segment">what is dragged</param>
		/// <param name="start">where the drag started, in client coordinates</param>
		/// <param name="current">where the mouse is, in client coordinates</param>
		protected virtual void OnBorderTrack( DragCode segment, Point start, Point current ) {
		}
		/// <summary>
		/// called when a target was pressed and released on it
		/// </summary>
		protected virtual void OnClickedItem( IMouseTargetClickedEventArgs e ) {
		}
		private static MouseEventArgs ToTarget( IMouseTarget target, MouseEventArgs e ) {
			return new MouseEventArgs( e.Button, e.Clicks, e.X - target.Bounds.X, e.Y - target.Bounds.Y, e.Delta );
		}
		private void SetHover( IMouseTarget target ) {
			if( target == _hover ) {
				return;
			}
			if( _hover != null ) {
				_hover.MouseLeave( EventArgs.Empty );
			}
			_hover = target;
			if( target != null ) {
				target.MouseEnter( EventArgs.Empty );
				// asks for a new MouseHover, now for this target
				ResetMouseEventArgs();
			}
		}
		protected override void OnMouseMove( MouseEventArgs e ) {
			base.OnMouseMove( e );
			if( DesignMode ) {
				return;
			}
			if( _captured != null || _drag != DragCode.None ) {
				// A move queued before the frame changed its parent or its place can tell the old
				// place, so a drag follows the pointer itself.
				Point p = PointToClient( MousePosition );
				e = new MouseEventArgs( e.Button, e.Clicks, p.X, p.Y, e.Delta );
			}
			if( _captured != null ) {
				_captured.MouseMove( ToTarget( _captured, e ) );
			} else if( _drag != DragCode.None ) {
				if( e.Button == MouseButtons.Left ) {
					OnBorderTrack( _drag, _dragstart, e.Location );
				}
			} else {
				SetHover( GetMouseTargetAt( e.X, e.Y ) );
				if( _hover != null ) {
					_hover.MouseMove( ToTarget( _hover, e ) );
				}
			}
		}
		protected override void OnMouseDown( MouseEventArgs e ) {
			base.OnMouseDown( e );
			if( DesignMode ) {
				return;
			}
			IMouseTarget target = GetMouseTargetAt( e.X, e.Y );
			if( target != null ) {
				SetHover( target );
				_captured = target;
				target.MouseDown( ToTarget( target, e ) );
			} else {
				_drag = GetDragCode( e.X, e.Y );
				_dragstart = e.Location;
			}
		}
		protected override void OnMouseUp( MouseEventArgs e ) {
			base.OnMouseUp( e );
			if( DesignMode ) {
				return;
			}
			_drag = DragCode.None;
			IMouseTarget target = _captured;
			if( target != null ) {
				_captured = null;
				target.MouseUp( ToTarget( target, e ) );
				if( target.Bounds.Contains( e.Location ) ) {
					OnClickedItem( new IMouseTargetClickedEventArgs( target ) );
				} else if( _hover == target ) {
					SetHover( null );
				}
			}
		}
		protected override void OnMouseHover( EventArgs e ) {
			base.OnMouseHover( e );
			if( !DesignMode && _hover != null && _captured == null ) {
				_hover.MouseHover( e );
			}
		}
		protected override void OnMouseLeave( EventArgs e ) {
			base.OnMouseLeave( e );
			if( !DesignMode && _captured == null ) {
				SetHover( null );
			}
		}
		protected override bool ProcessDialogKey( Keys keyData ) {
			if( keyData == Keys.Tab && _hover != null ) {
				_hover.FocusNext();
				return true;
			}
			return base.ProcessDialogKey( keyData );
		}
		/// <summary>
		/// tells which target was clicked
		/// </summary>
		public class IMouseTargetClickedEventArgs : EventArgs {
			private IMouseTarget _clickeditem;
			public IMouseTargetClickedEventArgs( IMouseTarget clickeditem ) {
				_clickeditem = clickeditem;
			}
			/// <summary>
			/// gets the target that was clicked
			/// </summary>
			public IMouseTarget ClickedItem {
				get {
					return _clickeditem;
				}
			}
		}
		#endregion
	}
}
