/*
 * UserFrame is a docking frame that shows one UserFramePage child at a time, with a caption
 * toolbar for moving between pages. Its ControlCollection admits only pages that have no Owner,
 * adds each page's Item to a menu, and keeps the selection and navigation buttons current after
 * every add or remove. Setting SelectedPage or SelectedPageIndex refreshes the navigation state
 * and shows only the selected page, sized to DisplayRectangle. In the caption, the base layout
 * places the grip, drop-down and close button, and this class then places the left, separator and
 * right controls in a strip whose bounds are painted as a navigation background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
namespace DockingFrames {
	/// <summary>
	/// this is a type of Frame that displays its members separately not all at once
	/// </summary>
	[Designer( typeof( DockingFrames.Design.UserFrameDesigner), typeof( IRootDesigner ) )]
	[Designer( typeof( DockingFrames.Design.VoidDesigner ) )]
	[ToolboxItem( true )]
	public class UserFrame : DockingFrame {
		private UserFramePageCollection _pages;
		private UserFramePage _selected;
		/// <summary>
		/// Holds one Item per page in ToolBarControls and is shown by the drop-down; whenever its
		/// visibility changes, the drop-down is repainted.
		/// </summary>
		private Menu _menu;
		/// <summary>
		/// Covers the left, separator and right controls. CaptionLayout computes it and
		/// OnCorePaintBackground paints it.
		/// </summary>
		private Rectangle _navbounds;
		/// <summary>
		/// These fields are set in OnAddCaptionButtons, which the base constructor calls before
		/// this constructor's body runs, so they already exist when _menu is created.
		/// </summary>
		private NavigationButtonBase _left, _right;
		private NavigationDropDown _drop;
		/// <summary>
		/// Minimum core size. GetPreferredSize uses it, and OnParentChanged applies it.
		/// </summary>
		private Size _prefcoresize = new Size( 160, 160 );
		public UserFrame() {
			_pages = new UserFramePageCollection( this );
			_menu = new Menu();
			_menu.VisibleChanged += new EventHandler( _menu_VisibleChanged );
			SetStyle( ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true );
			// The BackColor override ignores the value and always stores Transparent.
			BackColor = Color.Transparent;
			CaptionHeight = 24;
		}
		protected override void Dispose( bool disposing ) {
			if( disposing && _menu != null ) {
				// Page items are taken out of the menu before the menu is disposed and set to
				// null.
				_menu.ToolBarControls.Clear();
				_menu.Dispose();
				_menu = null;
			}
			base.Dispose( disposing );
		}
		private void _menu_VisibleChanged( object sender, EventArgs e ) {
			_drop.Refresh();
		}
		/// <summary>
		/// The order matters: Custom controls are placed in list order, so the left button,
		/// separator and right button run left to right. The drop-down stretches, the grip sits
		/// near and the close button sits far.
		/// </summary>
		protected override void OnAddCaptionButtons( List<CaptionControl> list ) {
			list.Add( _left = new NavigationButtonLeft( this ) );
			list.Add( new NavigationSeparator( this ) );
			list.Add( _right = new NavigationButtonRight( this ) );
			list.Add( _drop = new NavigationDropDown( this ) );
			list.Add( new UserGrip( this ) );
			list.Add( new UserCloseButton( this ) );
		}
		/// <summary>
		/// With three pages at index 2, left is enabled and right is disabled. With no pages the
		/// index is -1, so both are disabled.
		/// </summary>
		internal void UpdateNavigation() {
			_left.Enabled = SelectedPageIndex > 0;
			_right.Enabled = SelectedPageIndex < Controls.Count - 1;
			_drop.Text = _selected != null ? _selected.Caption : "None";
		}
		/// <summary>
		/// The base layout skips Custom controls. They are laid out here from 3 px inside the core
		/// origin, and the strip adds 3 px on each side: 19 + 6 + 19 = 44, so its width is 50 and
		/// its height is 19.
		/// </summary>
		protected override void CaptionLayout() {
			base.CaptionLayout();
			_navbounds.Location = CoreRectangle.Location;
			Point next = new Point( _navbounds.X + 3, _navbounds.Y );
			foreach( CaptionControl control in CaptionControls ) {
				if( control.GetAlignment() == CaptionControl.Alignment.Custom ) {
					control.Location = next;
					next.X += control.Size.Width;
				}
			}
			_navbounds.Size = new Size( next.X + 3 - _navbounds.X, 19 );
		}
		/// <summary>
		/// This frame can only be docked to the left or right side.
		/// </summary>
		public override bool GetDockAccepted( DockStyle dock ) {
			return dock == DockStyle.Left || dock == DockStyle.Right;
		}
		/// <summary>
		/// Dragging the caption never moves this frame, so moving it is left to the grip control.
		/// </summary>
		protected override DragCode GetDragCode( int x, int y ) {
			DragCode code = base.GetDragCode( x, y );
			if( code == DragCode.Move ) {
				return DragCode.None;
			}
			return code;
		}
		/// <summary>
		/// Swaps in the page-aware collection, so every add and remove goes through the page
		/// bookkeeping.
		/// </summary>
		protected override Control.ControlCollection CreateControlsInstance() {
			return new UserFrame.ControlCollection( this );
		}
		/// <summary>
		/// Draws a toolbar background and no caption text, because the drop-down shows the page
		/// caption instead.
		/// </summary>
		protected override void OnPaintCaption( PaintEventArgs e, Rectangle rct ) {
			DockManager.DefaultRenderer.DrawToolBarBackground( e, rct, false, false );
		}
		protected override void OnCorePaintBackground( PaintEventArgs pevent ) {
			DockManager.DefaultRenderer.DrawUserFrameBackground( pevent, CoreRectangle );
			DockManager.DefaultRenderer.DrawUserFrameNavigationBackground( pevent, _navbounds );
		}
		/// <summary>
		/// The selected page is sized to DisplayRectangle and shown, and every other page is
		/// hidden.
		/// </summary>
		protected void UpdateSelectedPage() {
			if( _selected != null ) {
				_selected.Bounds = DisplayRectangle;
				_selected.Visible = true;
			}
			foreach( UserFramePage page in Controls ) {
				if( page != _selected ) {
					page.Visible = false;
				}
			}
		}
		public override Size GetPreferredSize(Size proposedSize) {
			// Converts with ConvertArea(false), raises each dimension to at least _prefcoresize,
			// then converts back with true. For example, 100x300 becomes 160x300.
			Rectangle area = ConvertArea( new Rectangle( Point.Empty, proposedSize ), false );
			Size size = area.Size;
			Size target = new Size( Math.Max( size.Width, _prefcoresize.Width ), Math.Max( size.Height, _prefcoresize.Height ) );
			return ConvertArea( new Rectangle( Point.Empty, target ), true ).Size;
		}
		protected override void OnParentChanged(EventArgs e) {
			// The border is 3 px while floating and 1 px while docked. It is set before the base
			// handler runs, and the core size is reset afterwards.
			BorderStrength = IsFloating ? 3 : 1;
			base.OnParentChanged(e);
			CoreSize = _prefcoresize;
		}
		protected override void OnResize( EventArgs e ) {
			base.OnResize( e );
			// Keeps the selected page filling the display area after every resize.
			UpdateSelectedPage();
		}
		/// <summary>
		/// gets a collection of all pages inside this frame
		/// </summary>
		[Description( "collection of all pages in this UserFrame" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UserFramePageCollection Pages {
			get {
				return _pages;
			}
		}
		/// <summary>
		/// gets the bounds of the area where a <see cref="T:DockingFrames.UserFramePage"/> can be shown
		/// </summary>
		public override Rectangle DisplayRectangle {
			get {
				// Insets the core by 1 px and reserves the top 19 px for the navigation strip. A
				// 160x160 core becomes 158x139, starting 20 px below the core's top.
				Rectangle rct = Rectangle.Inflate( CoreRectangle, -1, -1 );
				rct.Height -= 19;
				rct.Y += 19;
				return rct;
			}
		}
		/// <summary>
		/// gets or sets the selected page
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UserFramePage SelectedPage {
			get {
				return _selected;
			}
			set {
				// A page that is not a child is ignored without any error. A null value clears the
				// selection.
				if( value != null && !Controls.Contains( value ) ) {
					return;
				}
				_selected = value;
				UpdateNavigation();
				UpdateSelectedPage();
			}
		}
		/// <summary>
		/// gets or sets the index of the selected page
		/// </summary>
		[DefaultValue( -1 )]
		[Description( "gets or sets the index of the selected page" )]
		public int SelectedPageIndex {
			get {
				if( SelectedPage == null ) {
					return -1;
				}
				return Controls.IndexOf( SelectedPage );
			}
			set {
				// The index is clamped into the range 0 to Count-1. With three pages, 5 becomes 2
				// and -4 becomes 0. With no pages the result is -1, which clears the selection.
				value = Math.Min( Math.Max( 0, value ), Controls.Count - 1 );
				if( value == -1 ) {
					SelectedPage = null;
					return;
				}
				SelectedPage = (UserFramePage)Controls[value];
			}
		}
		public override bool OwnLine {
			get {
				return true;
			}
		}
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override Color BackColor {
			get {
				return base.BackColor;
			}
			set {
				base.BackColor = Color.Transparent;
			}
		}
		public class ControlCollection : Control.ControlCollection {
			private UserFrame _owner;
			public ControlCollection(UserFrame owner) : base(owner) {
				if( owner == null ) {
					throw new ArgumentNullException( "owner" );
				}
				_owner = owner;
			}
			public override void Add(Control value) {
				UserFramePage page = value as UserFramePage;
				// Throws for a control that is not a page or a page that already has an Owner. If
				// nothing is selected yet, the first page is selected.
				if( page == null || page.Owner != null ) {
					throw new Exception( "value" );
				}
				base.Add(value);
				OnAddedPage(page);
				if(_owner.SelectedPage == null && Count > 0) {
					_owner.SelectedPage = (UserFramePage)this[ 0 ];
				}
				_owner.UpdateNavigation();
			}
			/// <summary>
			/// Unlike Add, invalid entries are skipped rather than rejected, and a null array does
			/// nothing.
			/// </summary>
			public override void AddRange(Control[] controls) {
				if( controls == null ) {
					return;
				}
				UserFramePage page;
				for( int i = 0; i < controls.Length; i++ ) {
					page = controls[ i ] as UserFramePage;
					if( page == null || page.Owner != null ) {
						continue;
					}
					base.Add( page );
					OnAddedPage( page );
				}
				if( _owner.SelectedPage == null && Count > 0 ) {
					_owner.SelectedPage = (UserFramePage)this[ 0 ];
				}
				_owner.UpdateNavigation();
			}
			/// <summary>
			/// A new page starts hidden and sized to the display area until it is selected.
			/// </summary>
			protected virtual void OnAddedPage( UserFramePage value ) {
				value.Visible = false;
				value.Bounds = _owner.DisplayRectangle;
				_owner._menu.ToolBarControls.Add( value.Item );
			}
			public override void Remove(Control value) {
				// The base removal runs first, so Count already excludes the page when
				// OnRemovedPage picks a new selection.
				base.Remove(value);
				UserFramePage page = value as UserFramePage;
				if( page == null ) {
					return;
				}
				OnRemovedPage( page );
			}
			protected virtual void OnRemovedPage( UserFramePage value ) {
				if( value.Item != null ) {
					_owner._menu.ToolBarControls.Remove( value.Item );
				}
				// When the selected page is removed, the selection moves to the first remaining
				// page, or to null if none are left.
				if( _owner.SelectedPage == value ) {
					if( Count > 0 ) {
						_owner.SelectedPage = (UserFramePage)this[ 0 ];
					}
					else {
						_owner.SelectedPage = null;
					}
				}
				_owner.UpdateNavigation();
			}
			/// <summary>
			/// Pages are removed one at a time so that each Item also leaves the menu.
			/// OnRemovedPage is not called; the selection is cleared once at the end.
			/// </summary>
			public override void Clear() {
				while( Count > 0 ) {
					UserFramePage page = (UserFramePage)this[ 0 ];
					base.Remove( page );
					_owner._menu.ToolBarControls.Remove( page.Item );
				}
				OnRemovedAll();
			}
			protected virtual void OnRemovedAll() {
				if( _owner.SelectedPage != null ) {
					_owner.SelectedPage = null;
				}
				_owner.UpdateNavigation();
			}
		}
		protected class UserGrip : Grip {
			public UserGrip( DockingFrame owner )
				: base( owner ) {
				Size = new Size( 8, 22 );
			}
			public override void Paint( PaintEventArgs e ) {
				// Always passes false, so the grip is drawn the same way whatever the orientation
				// of its area.
				DockManager.DefaultRenderer.DrawGrip( e, ClientRectangle, false );
			}
		}
		protected class UserCloseButton : CloseButton {
			public UserCloseButton( UserFrame owner )
				: base( owner ) {
			}
			public override void Paint( PaintEventArgs e ) {
				DockManager.DefaultRenderer.DrawCaptionButtonBackground( e, ClientRectangle, State, true );
				DockManager.DefaultRenderer.DrawCaptionButtonGlyph( e, ClientRectangle, State, CaptionButtonType.Close, true );
			}
		}
		private abstract class NavigationButtonBase : CaptionButton {
			private Image _img;
			public NavigationButtonBase( UserFrame owner, Image img )
				: base( owner ) {
				_img = img;
				Size = new Size( 19, 19 );
			}
			/// <summary>
			/// The button owns its image and releases it here.
			/// </summary>
			public override void Dispose() {
				if( _img != null ) {
					_img.Dispose();
					_img = null;
				}
			}
			public override void Paint( PaintEventArgs e ) {
				DockManager.DefaultRenderer.DrawCaptionButtonBackground( e, ClientRectangle, State, true );
				if( _img != null ) {
					// A disabled button draws its image greyed; both states draw it at offset
					// (1,1).
					if( State == ButtonState.Inactive ) {
						ControlPaint.DrawImageDisabled( e.Graphics, _img, 1, 1, Color.Transparent );
					}
					else {
						e.Graphics.DrawImageUnscaled( _img, new Point( 1, 1 ) );
					}
				}
			}
			/// <summary>
			/// Custom alignment makes the base layout skip these buttons, leaving
			/// UserFrame.CaptionLayout to place them.
			/// </summary>
			public override CaptionControl.Alignment GetAlignment() {
				return CaptionControl.Alignment.Custom;
			}
		}
		private class NavigationButtonLeft : NavigationButtonBase {
			public NavigationButtonLeft( UserFrame owner )
				: base( owner, Properties.Resources.navigate_left ) {
			}
			protected override void OnClick() {
				((UserFrame)Owner).SelectedPageIndex--;
			}
		}
		private class NavigationButtonRight : NavigationButtonBase {
			public NavigationButtonRight( UserFrame owner )
				: base( owner, Properties.Resources.navigate_right ) {
			}
			protected override void OnClick() {
				((UserFrame)Owner).SelectedPageIndex++;
			}
		}
		private class NavigationDropDown : CaptionButton {
			private string _text;
			public NavigationDropDown( UserFrame owner )
				: base( owner ) {
				Size = new Size( 50, 16 );
			}
			public override void Paint( PaintEventArgs e ) {
				UserFrame frame = (UserFrame)Owner;
				// While the menu is open the drop-down is drawn as a flat button. The null check
				// covers a menu that has already been disposed.
				if( frame._menu != null && frame._menu.Visible ) {
					DockManager.DefaultRenderer.DrawButton( e, ClientRectangle, ButtonState.Flat, false );
				}
				else {
					DockManager.DefaultRenderer.DrawCaptionButtonBackground( e, ClientRectangle, State, true );
				}
				DockManager.DefaultRenderer.DrawCaptionText( e, ClientRectangle, _text, true );
			}
			protected override void OnClick() {
				UserFrame frame = (UserFrame)Owner;
				if( frame._menu != null ) {
					// Bounds are in frame coordinates, so they are converted to screen coordinates
					// before the menu is shown there.
					frame._menu.Show( frame.FindForm(), frame.RectangleToScreen( Bounds ) );
				}
			}
			/// <summary>
			/// Stretch alignment lets the drop-down fill the gap between the grip and the close
			/// button.
			/// </summary>
			public override CaptionControl.Alignment GetAlignment() {
				return CaptionControl.Alignment.Stretch;
			}
			public string Text {
				get {
					return _text;
				}
				set {
					// The control repaints only when the text actually changes.
					if( value == _text ) {
						return;
					}
					_text = value;
					Refresh();
				}
			}
		}
		private class NavigationSeparator : CaptionButton {
			public NavigationSeparator( UserFrame owner )
				: base( owner ) {
				Size = new Size( 6, 19 ); // 2 pixels empty on each side
			}
			public override void Paint( PaintEventArgs e ) {
				DockManager.DefaultRenderer.DrawSeparator( e, ClientRectangle, false );
			}
			public override CaptionControl.Alignment GetAlignment() {
				return Alignment.Custom;
			}
		}
	}
}
