using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DockingFrames{
	/// <summary>
	/// A <see cref="ToolBarControl"/> is used to add new elements to the <see cref="DockingFrames.ToolBar"/> or to 
	/// the <see cref="DockingFrames.StatusBar"/>.<br>
	/// A <see cref="ToolBarControl"/>'s parent is specified by its properties <see cref="Owner"/>.
	/// </summary>
	[ToolboxItem( false ),DesignTimeVisible( false ), Designer(typeof(DockingFrames.Design.ToolBarControlDesigner))]
	public abstract class ToolBarControl : Component, IMouseTarget, IToolBarControl {

		/// <summary>The size of a <see cref="ToolBarControl"/> by default</summary>
		public static readonly Size DEFAULTSIZE = new Size( 23, 22 );

		/// <summary>The parent of this object</summary>
		private IToolBar _owner;

		/// <summary>The size of this control</summary>
		private Size _size = DEFAULTSIZE;

		/// <summary>whether this object is enabled, that means whether it can react to mouseevents</summary>
		private bool _enabled = true;

		/// <summary>whether this control is visible</summary>
		private bool _visible = true;

		/// <summary>whether changing of size is not allowed</summary>
		private bool _autosize = true;

		/// <summary>the position and the size of this control</summary>
		private Rectangle _bounds = new Rectangle( Point.Empty, DEFAULTSIZE );

		/// <summary>whether the button is not shown because there is not enough room</summary>
		private bool _overflown = false;

		/// <summary>
		/// Creates a new ToolBarControl.
		/// </summary>
		public ToolBarControl() {
		}

		protected override void Dispose(bool disposing) {
			// Removing itself from the owner's list first keeps a disposed control out of the
			// toolbar.
			if( disposing && _owner != null ){
				_owner.ToolBarControls.Remove( this );
				_owner = null;
			}
			base.Dispose( disposing );
		}

		void IMouseTarget.Paint( PaintEventArgs e ){
			// Events are forwarded only while attached to an owner; a null argument or no owner
			// drops the event.
			if( e != null && _owner != null )
				this.OnPaint( e );
		}

		void IMouseTarget.MouseDown( MouseEventArgs e ){
			if( e != null && _owner != null )
				this.OnMouseDown( e );
		}

		void IMouseTarget.MouseMove( MouseEventArgs e ){
			if( e != null && _owner != null )
				this.OnMouseMove( e );
		}

		void IMouseTarget.MouseUp( MouseEventArgs e ){
			if( e != null && _owner != null )
				this.OnMouseUp( e );
		}

		void IMouseTarget.MouseEnter( EventArgs e ){
			if( e != null && _owner != null )
				this.OnMouseEnter( e );
		}

		void IMouseTarget.MouseHover( EventArgs e ){
			if( e != null && _owner != null )
				this.OnMouseHover( e );
		}

		void IMouseTarget.MouseLeave( EventArgs e ){
			if( e != null && _owner != null )
				this.OnMouseLeave( e );
		}

		void IMouseTarget.FocusNext(){
			this.OnFocusNext();
		}

		void IToolBarControl.OwnerVisibleChanged( EventArgs e ){
			this.OnOwnerVisibleChanged( e );
		}

		/// <summary>
		/// Causes a refresh of this object
		/// </summary>
		public void Refresh(){
			if( _owner == null )
				return;

			_owner.Refresh( Bounds );
		}

		/// <summary>
		/// Called when <see cref="Owner"/> changed. That means that a new parent wants to manage this 
		/// <see cref="ToolBarControl"/>.
		/// </summary>
		/// <param name="e">more context information</param>
		protected virtual void OnOwnerChanged( EventArgs e ){
		}

		/// <summary>
		/// Called when the method <see cref="SetOwnerCore"/> gets called. 
		/// </summary>
		/// <param name="e">more context information</param>
		protected virtual void OnOwnerChanging( EventArgs e ){
		}

		/// <summary>
		/// The visibility of the parent changed.
		/// </summary>
		/// <param name="e">a context description</param>
		protected virtual void OnOwnerVisibleChanged( EventArgs e ){
		}

		/// <summary>
		/// Called when <see cref="Enabled"/> changed.
		/// </summary>
		/// <param name="e">more context information</param>
		protected virtual void OnEnabledChanged( EventArgs e ){
		}

		/// <summary>
		/// Called when <see cref="Visible"/> changed.
		/// </summary>
		/// <param name="e">more context information</param>
		protected virtual void OnVisibleChanged( EventArgs e ){
		}

		/// <summary>
		/// Sets the value to <see cref="Size"/>.
		/// </summary>
		/// <param name="value">the new value</param>
		/// <returns>true if <see cref="Size"/> changed</returns>
		protected virtual bool SetSizeCore( Size value ){
			if( value == _size )
				return false;
			_size = value;
			return true;
		}

		void IToolBarControl.SetBounds( Rectangle newbounds ){
			SetBoundsCore( newbounds );
		}

		/// <summary>
		/// Sets the bounds of this <see cref="ToolBarControl"/>.
		/// </summary>
		/// <param name="newbounds">The new bounds</param>
		/// <returns>true if <see cref="Bounds"/> changed</returns>
		protected virtual bool SetBoundsCore( Rectangle newbounds ){
			// Negative sizes are clamped to zero before the equality check.
			newbounds.Width = Math.Max( newbounds.Width, 0 );
			newbounds.Height = Math.Max( newbounds.Height, 0 );

			if( newbounds == _bounds )
				return false;

			_bounds = newbounds;
			return true;
		}

		/// <summary>
		/// Sets a new <code>owner</code>, and <see cref="OnOwnerChanging"/> gets invoked before the new owner is set
		/// and <see cref="OnOwnerChanged"/> afterwards.
		/// </summary>
		/// <param name="value">the new owner, can be <code>null</code></param>
		protected internal void SetOwnerCore( IToolBar value ) {
			// OnOwnerChanging runs while the old owner is still set and OnOwnerChanged runs with
			// the new one; setting the same owner raises neither.
			if( value == _owner )
				return;

			OnOwnerChanging( EventArgs.Empty );
			_owner = value;
			OnOwnerChanged( EventArgs.Empty );
		}

		/// <summary>
		/// Called when the size of this control changed, so to say it requests a new
		/// layout.
		/// </summary>
		protected virtual void PerformLayout(){
			if( _owner != null )
				_owner.AdjustLayout();
		}

		/// <summary>
		/// Called when the button can not be shown because there is no room left.
		/// </summary>
		/// <param name="value">whether this control is too big to fit in the <see cref="ToolBar">toolbar</see></param>
		void IToolBarControl.SetOverflown( bool value ){
			_overflown = value;
		}

		/// <summary>
		/// Gets the requested size of this control.
		/// </summary>
		/// <param name="constraint">not supported</param>
		/// <returns>the size of this control</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual Size GetPreferredSize( Size constraint ){
			return Size;
		}

		/// <summary>
		/// Paints this control.
		/// </summary>
		/// <param name="e">holds graphical context</param>
		protected virtual void OnPaint( PaintEventArgs e ){
		}

		/// <summary>
		/// A mousebutton was pressed.
		/// </summary>
		/// <param name="e">Holds position and buttonpressed information</param>
		protected virtual void OnMouseDown( MouseEventArgs e ){
		}

		/// <summary>
		/// The mouse moved over this control.
		/// </summary>
		/// <param name="e">Holds position and buttonpressed information</param>
		protected virtual void OnMouseMove( MouseEventArgs e ){
		}

		/// <summary>
		/// A mousebutton was released.
		/// </summary>
		/// <param name="e">Holds position and buttonpressed information</param>
		protected virtual void OnMouseUp( MouseEventArgs e ){
		}

		/// <summary>
		/// The mouse left this control.
		/// </summary>
		/// <param name="e">The mouse event</param>
		protected virtual void OnMouseLeave( EventArgs e ){
		}

		/// <summary>
		/// The mouse hovers the buttons.
		/// </summary>
		/// <param name="e">The mouse event</param>
		protected virtual void OnMouseHover( EventArgs e ){
		}

		/// <summary>
		/// The mouse enters this control.
		/// </summary>
		/// <param name="e">The mouse event</param>
		protected virtual void OnMouseEnter( EventArgs e ){
		}

		/// <summary>
		/// The user pressed the tab key after he entered this control with the tab key.
		/// </summary>
		protected virtual void OnFocusNext(){
		}

		/// <summary>
		/// Gets or sets the parent of this object. 
		/// </summary>
		/// <value>the parent of this object</value>
		/// <remarks>the new owner must exist</remarks>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IToolBar Owner{
			set{
				if( value == _owner )
					return;

				// The Contains checks prevent an endless loop if the owner's list itself sets
				// Owner back while adding or removing.
				if( _owner != null && _owner.ToolBarControls.Contains( this )){
					_owner.ToolBarControls.Remove( this );
				}
				if( value != null && !value.ToolBarControls.Contains( this )){
					value.ToolBarControls.Add( this );
				}

				// The owner field is written only after both lists are updated.
				SetOwnerCore( value );
			}
			get{
				return _owner;
			}
		}

		/// <summary>
		/// Gets the location and the size of this control.
		/// </summary>
		[Browsable( false )]
		public Rectangle Bounds{
			get{ return _bounds; }
		}

		/// <summary>
		/// Gets the size of this control.
		/// </summary>
		[Browsable( false )]
		public Rectangle ClientRectangle{
			get{
				return new Rectangle( Point.Empty, _bounds.Size );
			}
		}
		/// <summary>
		/// Sets or reads the size of this object.
		/// </summary>
		public virtual Size Size{
			get{ return _size; }
			set{
				// A new layout is requested only when the size actually changed, so assigning the
				// current size costs nothing.
				if( SetSizeCore( value ) )
					PerformLayout();
			}
		}

		/// <summary>
		/// Tells the designer whether <see cref="Size"/> differs from <see cref="DEFAULTSIZE"/>.
		/// </summary>
		/// <returns>to Serialize size?</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
	    public virtual bool ShouldSerializeSize(){
		    return Size != DEFAULTSIZE;
		}

		/// <summary>
		/// Sets <see cref="Size"/> back to <see cref="DEFAULTSIZE"/>.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void ResetSize(){
		    Size = DEFAULTSIZE;
		}

		/// <summary>
		/// Sets or reads whether changing of size is not allowed. That is necessary to prevent accidently changing
		/// of this value by a mouseclick in the propertygrid in visualstudio.
		/// </summary>
		[DefaultValue( true )]
		public bool AutoSize {
			set {
				if( value == _autosize )
					return;

				_autosize = value;
				// Any change of AutoSize, on or off, sets the size back to DEFAULTSIZE.
				ResetSize();
			}
			get {
				return _autosize;
			}
		}

		/// <summary>
		/// Checks or writes whether whether this object is enabled, that means whether it can react to mouseevents.
		/// </summary>
		[DefaultValue( true )]
		public virtual bool Enabled{
			get{ return _enabled; }
			set{
				if( value == _enabled )
					return;

				_enabled = value;
				this.OnEnabledChanged( EventArgs.Empty );
				// Refresh does nothing without an owner, so only the flag and the callback take
				// effect until the control is attached.
				Refresh();
			}
		}

		/// <summary>
		/// Checks or writes whether this control is visible to the user.
		/// </summary>
		[DefaultValue( true )]
		public bool Visible{
			set{
				if( value == _visible )
					return;

				_visible = value;
				this.OnVisibleChanged( EventArgs.Empty );
				// Visibility changes the layout, not just the picture, so the owner lays out again
				// instead of refreshing only these bounds.
				if( _owner != null )
					_owner.AdjustLayout();
			} 
			get{
				return _visible;
			}
		}
		/// <summary>
		/// Reads whether the parent is vertical, this can not be changed using this frameworks.
		/// </summary>
		[Browsable( false )]
		public bool Vertical{
			get{
				// Without an owner, the control is treated as horizontal.
				return _owner != null && _owner.Vertical;
			}
		}

		/// <summary>
		/// Gets the calculated position which is <see cref="Placement.ToolBar"/> if there is no owner. The
		/// real position depends on the <see cref="ToolBarControl">owners</see> pemissiongs and its minsize.
		/// </summary>
		[Browsable( false )]
		public Placement Placement{
			get{
				if( _owner == null )
				    return Placement.ToolBar;
			    return _owner.ControlPlacement;
		    }
		}
	
		/// <summary>
		/// Gets whether the button is not shown because there is not enough room. Primarily used by the method <see cref="IToolBar"/>.
		/// </summary>
		[Browsable( false )]
		public bool Overflown{
			get{ return _overflown; }
		}
	}
}
