using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
namespace DockingFrames {
	/// <summary>
	/// represents a frame that can be docked
	/// </summary>
	/// A frame can be docked with its <see cref="M:DockingFrames.Frame.Dock"/>-method.
	/// The dock-style will determine where the frame is put. By default a frame gets
	/// docked into the center of the the <see cref="T:DockingFrames.DockingArea"/>.
	/// If a container which contains a docking-area gets a new or a removed frame the
	/// container itself will remove those two frames and add a <see cref="T:DockingFrames.MergingFrame"/>.
	/// The merging-frame contains a layout-manager which will position the two frames
	/// correctly. For example: if the frame F1 has the dock-style <code>DockStyle.Top</code> it
	/// will be positioned above the frame F2. But what happens if we remove the frames? The container
	/// removes the two frame and the merger. Now a third frame is added, also with the dock-style
	/// <code>DockStyle.Top</code>. The next time DockingFrames arranges the frames it will be positioned
	/// above the frame that was top at first: F1
	public class DockingFrame : Frame {
		
		/// <summary>
		/// Only set through the DockManager property, which keeps this frame in the manager's
		/// DockingFrames list.
		/// </summary>
		private DockManager _dockmanager;
		private string _guid;
		private Point _prefloc;
		/// <summary>
		/// true while the window of this floating frame is hidden because the manager hides floats
		/// </summary>
		private bool _floathidden;
		private List<CaptionControl> _captioncontrols;
		public DockingFrame() {
			// Filled before any subclass constructor body runs, so overrides of
			// OnAddCaptionButtons must not read fields the subclass constructor has yet to set.
			_captioncontrols = new List<CaptionControl>();
			OnAddCaptionButtons( _captioncontrols );
		}
		protected override void Dispose(bool disposing) {
			// Caption controls are disposed on every call, whatever the value of disposing, and
			// the list is cleared so a second Dispose does nothing with them.
			if( _captioncontrols.Count > 0 ) {
				foreach( CaptionControl control in _captioncontrols ) {
					control.Dispose();
				}
				_captioncontrols.Clear();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// gets a value indicating the docking-frame accepts the dock-style.
		/// </summary>
		/// if false the frame is not accepted
		/// <param name="dock">the dock-style</param>
		/// <returns>a value indicating docking a frame at a specific sied is allowed</returns>
		public virtual bool GetDockAccepted( DockStyle dock ) {
			return true;
		}
		/// <summary>
		/// adds buttons to the caption-bar
		/// </summary>
		/// <param name="list">the list</param>
		protected virtual void OnAddCaptionButtons( List<CaptionControl> list ) {
			list.Add( new CloseButton( this ) );
		}
		/// <summary>
		/// updates the caption-buttons
		/// </summary>
		protected virtual void CaptionLayout() {
			// Both ends sit on the caption's vertical middle, above the core area, so Far controls
			// grow leftward from farEnd and Near controls rightward from nearEnd.
			Point farEnd = PointToCore( new Point( CoreSize.Width, -1 - CaptionHeight / 2 ) );
			Point nearEnd = PointToCore( new Point( 0, -1 - CaptionHeight / 2 ) );
			CaptionControl stretch = null;
			foreach( CaptionControl control in _captioncontrols ) {
				CaptionControl.Alignment align = control.GetAlignment();
				// Only the first Stretch control takes the leftover width; any later one is laid
				// out as Near.
				if( align == CaptionControl.Alignment.Stretch && stretch != null ) {
					align = CaptionControl.Alignment.Near;
				}
				switch( align ) {
					case CaptionControl.Alignment.Near: {
						control.Location = new Point( nearEnd.X, nearEnd.Y - control.Size.Height / 2 );
						nearEnd.X += control.Size.Width;
						break;
					}
					case CaptionControl.Alignment.Far: {
						farEnd.X -= control.Size.Width;
						control.Location = new Point( farEnd.X, farEnd.Y - control.Size.Height / 2 );
						break;
					}
					// Custom controls are not moved here; the owning frame positions them after
					// this pass.
					case CaptionControl.Alignment.Custom: {
						break;
					}
					default: {
						stretch = control;
						break;
					}
				}
			}
			// The stretch control is placed once all Near and Far controls are placed, so it fills
			// the gap between them, and never less than zero.
			if( stretch != null ) {
				Size size = stretch.Size;
				stretch.Location = new Point( nearEnd.X, nearEnd.Y - size.Height / 2 );
				size.Width = Math.Max( 0, farEnd.X - nearEnd.X );
				stretch.Size = size;
			}
		}
		protected override void OnBorderTrack( DragCode segment, Point start, Point current ) {
			switch( segment ) {
				case DragCode.Move: {
					if( _dockmanager != null ) {
						// The offset is taken from the drag start so the frame keeps the grab
						// point under the cursor while tracking.
						_dockmanager.TrackTo( PointToScreen( new Point( current.X - start.X, current.Y - start.Y ) ), this );
					}
					break;
				}
			}
		}
		protected override void OnPaintBackground(PaintEventArgs pevent) {
			base.OnPaintBackground(pevent);
			Rectangle rct = new Rectangle( Point.Empty, Size );
			if( HasBorder ) {
				DockManager.DefaultRenderer.DrawFrameBorder( pevent, rct, BorderStrength );
				// The caption is drawn inside the border, so the border strength is removed first.
				rct.Inflate( -BorderStrength, -BorderStrength );
			}
			if( HasCaption ) {
				rct.Height = CaptionHeight;
				OnPaintCaption( pevent, rct );
			}
		}
		protected virtual void OnPaintCaption( PaintEventArgs e, Rectangle rct ) {
			DockManager.DefaultRenderer.DrawCaptionBackground( e, rct );
			if( _captioncontrols.Count > 0 ) {
				// Caption text is clipped at the first caption control's left edge, so the first
				// control in the list is expected to be the leftmost.
				rct.Width = Math.Max( 0, _captioncontrols[ 0 ].Bounds.X - rct.X );
			}
			DockManager.DefaultRenderer.DrawCaptionText(e, rct, Text, false);
		}
		protected override void OnPaint(PaintEventArgs e) {
			// paint caption buttons
			if( HasCaption ) {
				foreach( CaptionControl control in _captioncontrols ) {
					PaintControl( control, e );
				}
			}
			base.OnPaint(e);
		}
		protected override DragCode GetDragCode( int x, int y ) {
			DragCode code = base.GetDragCode( x, y );
			// A press on a caption control is left to that control rather than starting a move of
			// the frame.
			if( code == DragCode.Move ) {
				foreach( CaptionControl control in _captioncontrols ) {
					if( control.Bounds.Contains( x, y ) ) {
						return DragCode.None;
					}
				}
			}
			return code;
		}
		protected override IMouseTarget GetMouseTargetAt( int x, int y ) {
			if( HasCaption ) {
				foreach( CaptionControl control in _captioncontrols ) {
					if( control.Bounds.Contains( x, y ) ) {
						return control;
					}
				}
			}
			return base.GetMouseTargetAt( x, y );
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			CaptionLayout();
		}
		protected List<CaptionControl> CaptionControls {
			get {
				return _captioncontrols;
			}
		}
		/// <summary>
		/// gets a value inidicating the frame is contained within a vertical area
		/// </summary>
		[Browsable( false )]
		public bool Vertical {
			get {
				DockingArea area = Parent as DockingArea;
				return area != null && area.Vertical;
			}
		}
		/// <summary>
		/// gets or sets the back-color
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override Color BackColor {
			get {
				return base.BackColor;
			}
			set {
				base.BackColor = value;
			}
		}
		/// <summary>
		/// gets or sets the preferred location
		/// </summary>
		[Browsable( false )]
		public Point PreferredLocation {
			get {
				return _prefloc;
			}
			set {
				_prefloc = value;
			}
		}
		/// <summary>
		/// gets a value indicating this frame has its own area
		/// </summary>
		[Browsable( false )]
		public virtual bool OwnLine {
			get {
				return false;
			}
		}
		/// <summary>
		///occurs when the value of the <see cref="P:DockingFrame.Guid"/>-property changes
		/// </summary>
		public event EventHandler<GuidChangedEventArgs> GuidChanged;
		/// <summary>
		/// gets or sets the identifier
		/// </summary>
		[Localizable( false ), Browsable( false )]
		/// if you change this guids of all stored docking-framse will change.
		/// these guids are used to restore some dockingframe and place on its orginal positions
		/// <seealso cref="M:DockingFrames.DockManager.Restore"/>
		/// <seealso cref="E:GuidChanged"/>
		public string Guid {
			get {
				return _guid;
			}
			set {
				// Same-value assignments return early, so GuidChanged fires only on a real change
				// and carries both the old and the new value.
				if( value == _guid ) {
					return;
				}
				GuidChangedEventArgs e = new GuidChangedEventArgs( _guid, value );
				_guid = value;
				if( GuidChanged != null ) {
					GuidChanged( this, e );
				}
			}
		}
		/// <summary>
		/// gets or sets the docking-manager
		/// </summary>
		/// <see cref="T:DockingFrames.DockManager"/>
		[DefaultValue( null )]
		public DockManager DockManager {
			get {
				return _dockmanager;
			}
			set {
				if( value == _dockmanager ) {
					return;
				}
				DockManager oldManager = _dockmanager;
				// The field is set before the manager lists are touched, so a manager that sets
				// this property back while adding or removing the frame hits the early return
				// instead of recursing.
				_dockmanager = value;
				if( oldManager != null ) {
					oldManager.HideFloatsChanged -= new EventHandler( _dockmanager_HideFloatsChanged );
					// Removal from the old manager happens before the add to the new one, and the
					// Contains check keeps the frame listed only once.
					int index = oldManager.DockingFrames.IndexOf( this );
					if( index != -1 ) {
						oldManager.DockingFrames.RemoveAt( index );
					}
				}
				if( _dockmanager != null ) {
					_dockmanager.HideFloatsChanged += new EventHandler( _dockmanager_HideFloatsChanged );
					if( !_dockmanager.DockingFrames.Contains( this ) ) {
						_dockmanager.DockingFrames.Add( this );
					}
				}
			}
		}
		/// <summary>
		/// hides the window of the floating frame while the manager hides floats, and shows it
		/// again afterwards if it was shown
		/// </summary>
		private void _dockmanager_HideFloatsChanged( object sender, EventArgs e ) {
			if( !IsFloating ) {
				return;
			}
			if( _dockmanager.HideFloats ) {
				_floathidden = FloatingForm.Visible;
				FloatingForm.Hide();
			} else if( _floathidden ) {
				_floathidden = false;
				FloatingForm.Show();
			}
		}
		protected abstract class CaptionControl : IMouseTarget, IDisposable {
			private DockingFrame _owner;
			private Rectangle _bounds;
			public CaptionControl( DockingFrame owner ) {
				if( owner == null ) {
					throw new ArgumentNullException( "owner" );
				}
				_owner = owner;
			}
			public virtual void Dispose() { // performs nothing
			}
			public virtual void Paint( PaintEventArgs e ) { // performs nothing
			}
			public virtual void MouseDown( MouseEventArgs e ) { // performs nothing
			}
			public virtual void MouseMove( MouseEventArgs e ) { // performs nothing
			}
			public virtual void MouseUp( MouseEventArgs e ) { // performs nothing
			}
			public virtual void MouseEnter( EventArgs e ) { // performs nothing
			}
			public virtual void MouseHover( EventArgs e ) { // performs nothing
			}
			public virtual void MouseLeave( EventArgs e ) { // performs nothing
			}
			public virtual void FocusNext() { // performs nothing
			}
			public virtual Alignment GetAlignment() {
				return Alignment.Far;
			}
			public void Refresh() {
				// Repaints just the control's area of the owner.
				_owner.Refresh( _bounds );
			}
			protected DockingFrame Owner {
				get {
					return _owner;
				}
			}
			/// <summary>
			/// Painting and hit tests for a caption control use this local rectangle at the origin,
			/// while Bounds is in the owner's coordinates.
			/// </summary>
			protected Rectangle ClientRectangle {
				get {
					return new Rectangle( Point.Empty, _bounds.Size );
				}
			}
			public Rectangle Bounds {
				get {
					return _bounds;
				}
				set {
					_bounds = value;
				}
			}
			public Point Location {
				get {
					return _bounds.Location;
				}
				set {
					_bounds.Location = value;
				}
			}
			public Size Size {
				get {
					return _bounds.Size;
				}
				set {
					_bounds.Size = value;
				}
			}
			public virtual bool Visible {
				get {
					return true;
				}
				set {
				}
			}
			public virtual bool Enabled {
				get {
					return true;
				}
				set {
				}
			}
			public bool Overflown {
				get {
					return false;
				}
			}
			/// <summary>
			/// Near stacks from the left, Far from the right, Stretch takes the rest and Custom is
			/// placed by the owner.
			/// </summary>
			public enum Alignment {
				Near = 0,
				Far = 1,
				Stretch = 2,
				Custom = 3,
			}
		}
		protected class Grip : CaptionControl {
			/// <summary>
			/// width of grip
			/// </summary>
			public const int WIDTH = 7;
			private Point mousestart;
			private bool tracking;
			public Grip( DockingFrame owner )
				: base( owner ) {
			}
			public override void Paint( PaintEventArgs e ) {
				DockManager.DefaultRenderer.DrawGrip( e, ClientRectangle, Owner.Vertical );
			}
			public override void MouseDown(MouseEventArgs e) {
				tracking = true;
				mousestart = e.Location;
			}
			public override void MouseMove(MouseEventArgs e) {
				if( tracking ) {
					// A move without the left button pressed means the release was missed, so
					// tracking stops rather than dragging on.
					if( e.Button != MouseButtons.Left ) {
						tracking = false;
						return;
					}
					if( Owner.DockManager != null ) {
						Owner.DockManager.TrackTo( Owner.PointToScreen( new Point( e.X - mousestart.X, e.Y - mousestart.Y ) ), Owner );
					}
				}
			}
			public override void MouseUp( MouseEventArgs e ) {
				tracking = false;
			}
			public override void MouseEnter( EventArgs e ) {
				Owner.Cursor = Cursors.SizeAll;
			}
			public override void MouseLeave( EventArgs e ) {
				Owner.Cursor = Cursors.Default;
			}
			public override CaptionControl.Alignment GetAlignment() {
				return CaptionControl.Alignment.Near;
			}
		}
		protected abstract class CaptionButton : CaptionControl {
			private ButtonState _state;
			private bool _enabled = true;
			public CaptionButton( DockingFrame owner )
				: base( owner ) {
			}
			public override void MouseDown( MouseEventArgs e ) {
				if( !_enabled ) {
					return;
				}
				_state = ButtonState.Pushed;
				Refresh();
			}
			public override void MouseUp( MouseEventArgs e ) {
				if( !_enabled ) {
					return;
				}
				// After release the button shows the hover state; the click fires only if the
				// pointer is still over the button.
				_state = ButtonState.Checked;
				Refresh();
				if( ClientRectangle.Contains( e.Location ) ) {
					OnClick();
				}
			}
			public override void MouseEnter( EventArgs e ) {
				if( !_enabled ) {
					return;
				}
				_state = ButtonState.Checked;
				Refresh();
			}
			public override void MouseLeave( EventArgs e ) {
				if( !_enabled ) {
					return;
				}
				_state = ButtonState.Normal;
				Refresh();
			}
			protected virtual void OnClick() {
			}
			protected ButtonState State {
				get {
					if( !_enabled ) {
						return ButtonState.Inactive;
					}
					return _state;
				}
			}
			public override bool Enabled {
				get {
					return _enabled;
				}
				set {
					if( value == _enabled ) {
						return;
					}
					_enabled = value;
					// Toggling resets any pushed or hover look, and State reports Inactive while
					// disabled.
					_state = ButtonState.Normal;
					Refresh();
				}
			}
		}
		protected class CloseButton : CaptionButton {
			public CloseButton( DockingFrame owner )
				: base( owner ) {
				// Fixed 17 by 17 button; CaptionLayout only moves it.
				Bounds = new Rectangle( 0, 0, 17, 17 );
			}
			protected override void OnClick() {
				Owner.Hide();
			}
			public override void Paint( PaintEventArgs e ) {
				DockManager.DefaultRenderer.DrawCaptionButtonBackground( e, ClientRectangle, State, false );
				DockManager.DefaultRenderer.DrawCaptionButtonGlyph( e, ClientRectangle, State, CaptionButtonType.Close, false );
			}
		}
	}
}
