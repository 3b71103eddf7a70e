using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace DockingFrames{
	/// <summary>
	/// An <see cref="UserFrame"/> stores children of type <see cref="UserFramePage"/>.
	/// </summary>
	[DefaultProperty("Caption"), ToolboxItem(false), Designer(typeof(DockingFrames.Design.UserFramePageDesigner))]
	public class UserFramePage : UserControl {
		/// <summary>A hold to a <see cref="ToolBarButton"/> which is used to choose this page</summary>
		private ToolBarButton _item;

		/// <summary>
		/// Creates a new <see cref="UserFramePage"/> with the caption <code>caption</code>.
		/// </summary>
		/// <param name="caption">the header name</param>
		public UserFramePage( string caption ):base(){
			// The button is created before any parent exists, so the caption and click wiring stay
			// valid while the page is not yet in a frame.
			_item = new ToolBarButton();
			_item.Command.Text = caption;
			_item.Command.Click += new EventHandler( Command_Click );
			// The page's bounds come from SetBoundsCore, so docking is forced off here and again
			// in the Dock setter.
			base.Dock = DockStyle.None;
			SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true );
		}

		/// <summary>
		/// Creates a new <see cref="UserFramePage"/>.
		/// </summary>
		public UserFramePage():this( "UserFramePage" ){}

		protected override void Dispose(bool disposing) {
			// The button belongs to this page; it is cleared after disposing so a repeated Dispose
			// does not dispose it twice.
			if( disposing && _item != null ){
				_item.Dispose();
				_item = null;
			}
			base.Dispose( disposing );
		}

		private void Command_Click( object sender, EventArgs e ) {
			SelectPage();
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
			// While hosted and visible, the requested bounds are ignored and the page fills the
			// owner's display rectangle.
			if( Owner != null && Visible ){
				Rectangle rect = Owner.DisplayRectangle;
				x = rect.X;
				y = rect.Y;
				width = rect.Width;
				height = rect.Height;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override void SetVisibleCore( bool value ) {
			// Under an owner, the requested visibility is replaced: only the owner's selected page
			// can be visible.
			if( Owner != null )
				value = this == Owner.SelectedPage;
			base.SetVisibleCore(value);
		}

		/// <summary>
		/// Makes this page the selected page of its owner.
		/// </summary>
		public void SelectPage(){
			// A page without a UserFrame parent cannot be selected; the call does nothing.
			if( Owner != null )
				Owner.SelectedPage = this;
		}

		[Browsable( false )]
		public ToolBarButton Item{
			get{ return _item; }
		}

		/// <summary>
		/// Gets the owner of this <see cref="UserFramePage"/>.
		/// </summary>
		[Browsable( false )]
		public UserFrame Owner{
			get{ return Parent as UserFrame; }
		}

		/// <summary>
		/// Sets or gets the text displayed in the header.
		/// </summary>
		[DefaultValue( "UserFramePage" ), Localizable( true ), Description( "gets or sets the caption which is displayed in the header and the menuitem" )]
		public string Caption{
			get{ return _item.Command.Text; }
			set{
				if( value == _item.Command.Text )
					return;

				_item.Command.Text = value;
				UserFrame frame = Owner;
				if( frame != null )
					frame.UpdateNavigation();
			}
		}

		/// <summary>
		/// Gets whether this page is the selected one.
		/// </summary>
		public bool Selected{
			get{ return Owner != null && Owner.SelectedPage == this; }
		}

		public Point Location {
			get {
				return base.Location;
			}
			set {
				base.Location = value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DockStyle Dock{
			get{ return base.Dock; }
			// Any requested dock style is discarded, so the page never docks itself.
			set{ base.Dock = DockStyle.None; }
		}

		public Size Size {
			get {
				return base.Size;
			}
			set {
				base.Size = value;
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false )]
		public bool Visible {
			get {
				return base.Visible;
			}
			set {
				base.Visible = value;
			}
		}
	}
}
