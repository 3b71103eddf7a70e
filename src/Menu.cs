/*
 * Shows toolbar controls in a floating drop-down form placed next to the control that opened it.
 * The menu closes on a click outside, on an item without a submenu, or when the application is
 * deactivated. Show records the opener's screen rectangle, makes the menu float under an owner
 * form and positions it with CalculateLocation. SetVisibleCore then registers the menu in a static
 * table keyed by the opening toolbar and installs the two filters that watch for closing events. A
 * menu is itself an IToolBar, so a submenu is keyed by its parent menu, and hiding a menu hides
 * its submenu in turn.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace DockingFrames {
    /// <summary>
    /// Base class for a menu: a floating form to show <see cref="IToolBarControl"/>s.
    /// </summary>
    public class Menu : Frame, IToolBar {
        /// <summary>
        /// Application-wide message filter: a mouse button press, in a client or non-client area,
        /// outside both the menu's form and the opener's rectangle hides the menu. Both rectangles
        /// and Control.MousePosition are in screen coordinates. A menu shown at a point has an
        /// empty opener rectangle, so only its own form counts. Returning false lets the click
        /// still reach its target.
        /// </summary>
        private class MouseFilter : IMessageFilter {
            private Menu _owner;
            public MouseFilter( Menu owner ) {
                if( owner == null )
                    throw new ArgumentNullException( "owner" );

                _owner = owner;
            }

            bool IMessageFilter.PreFilterMessage( ref Message m ) {
                switch( m.Msg ) {
                    case Win32.WM_NCLBUTTONDOWN:
                    case Win32.WM_NCRBUTTONDOWN:
                    case Win32.WM_NCMBUTTONDOWN:

                    case Win32.WM_LBUTTONDOWN:
                    case Win32.WM_RBUTTONDOWN:
                    case Win32.WM_MBUTTONDOWN:
                        ProcessMouse();
                        break;
                }

                return false;
            }

            private void ProcessMouse() {
                Rectangle bounds = _owner.FloatingForm.Bounds;
                if( !bounds.Contains( Control.MousePosition ) ) {
                    if( !_owner.OwnerBounds.Contains( Control.MousePosition ) ) {
                        _owner.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Attaches to the owner form's window. When that form's caption is about to turn inactive
        /// (WM_NCACTIVATE with wParam 0), wParam becomes 1, so the owner keeps its active look
        /// while the menu has focus. When the application is deactivated (WM_ACTIVATEAPP with
        /// wParam 0), the menu hides.
        /// </summary>
        private class ActivationFilter : NativeWindow {
            private Menu _owner;

            public ActivationFilter( Menu owner ) {
                if( owner == null )
                    throw new ArgumentNullException( "owner" );

                _owner = owner;
            }

            public void AssignHandle( Form mainform ) {
                if( mainform == null )
                    throw new ArgumentNullException( "mainform" );

                if ( Handle != IntPtr.Zero)
                	ReleaseHandle();

                if( mainform.IsHandleCreated ) {
                    AssignHandle( mainform.Handle );
                }
            }

            protected override void WndProc( ref Message m ) {
                if( m.Msg == Win32.WM_NCACTIVATE ) {
                    if( m.WParam.ToInt32() == 0 ) {
                        m.WParam = new IntPtr( 1 );
                    }
                } else if( m.Msg == Win32.WM_ACTIVATEAPP ) {
                    if( m.WParam.ToInt32() == 0 ) {
                        _owner.Hide();
                    }
                }

                base.WndProc( ref m );
            }
        }

        /// <summary>
        /// Maps each opening toolbar to the menu currently shown for it; SetVisibleCore hides the
        /// old entry before showing a new one.
        /// </summary>
        private static Dictionary<IToolBar,Menu> __activemenus = new Dictionary<IToolBar,Menu>();

        private IToolBar _owner;
        private Rectangle _ownerbounds;
        private bool _leftalign;

        private MouseFilter _mousefilter;
        private ActivationFilter _activationfilter;

        private ToolBar.ToolBarControlCollection _controls;

        /// <summary>
        /// Created hidden, with no caption, a two-unit border and a drop shadow, and it sizes
        /// itself to its controls. Layout is suspended while these are set and runs once on resume.
        /// </summary>
        public Menu() {
            _controls = new ToolBar.ToolBarControlCollection( this );

            SuspendLayout();

            Visible = false;
            HasCaption = false;
            BorderStrength = 2;
            FloatingForm.DropShadow = true;

            AutoSize = true;
            SetAutoSizeMode( AutoSizeMode.GrowAndShrink );

            ResumeLayout( true );
        }

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                // Controls are disposed last to first and the collection is cleared. Removing the
                // filters afterward keeps the application-wide mouse filter from calling Hide on a
                // disposed menu.
                for( int i = _controls.Count - 1; i >= 0; i-- )
                    _controls[i].Dispose();

                _controls.Clear();
                DisableFilters();
            }
            base.Dispose( disposing );
        }

        private void EnableFilters() {
            if ( _mousefilter == null) {
                _mousefilter = new MouseFilter( this );
                Application.AddMessageFilter( _mousefilter );
            }

            // The activation filter needs a live owner handle. MakeFloat sets the owner before the
            // menu shows, so a menu that Show opens for a shown form gets it.
            if ( _activationfilter == null && FloatingForm.Owner != null && FloatingForm.Owner.IsHandleCreated) {
                _activationfilter = new ActivationFilter( this );
                _activationfilter.AssignHandle( FloatingForm.Owner );
            }
        }

        private void DisableFilters() {
            if ( _mousefilter != null) {
                Application.RemoveMessageFilter( _mousefilter );
                _mousefilter = null;
            }

            if ( _activationfilter != null) {
                _activationfilter.ReleaseHandle();
                _activationfilter = null;
            }

            // Clearing the owner lets the next Show attach the menu to another form.
            if ( FloatingForm != null && FloatingForm.Owner != null) {
                FloatingForm.Owner = null;
            }
        }

        /// <summary>
        /// Before a menu shows, it replaces and hides any menu already registered for the same
        /// toolbar. A menu that is still registered for that toolbar stays registered.
        /// </summary>
        protected override void SetVisibleCore( bool value ) {
            if ( value ) {
                if ( _owner != null) {
                    Menu active = null;
                    // The previous menu is hidden before this one is stored. Hiding it removes the
                    // toolbar's key, which would drop this entry if it were already written.
                    if ( __activemenus.TryGetValue( _owner, out active ) && active != this ) {
                        active.Hide();
                    }
                    __activemenus[_owner] = this;
                }
                
                EnableFilters();
            } else {
                if ( _owner != null)
                    __activemenus.Remove( _owner );

                Menu active = null;
                // A submenu opened from one of this menu's drop-down buttons is keyed by this
                // menu. Hiding this menu therefore hides that submenu, and each level hides the
                // next.
                if( __activemenus.TryGetValue( this, out active ) && active != this ) {
                    active.Hide();
                }

                DisableFilters();
            }

            base.SetVisibleCore( value );
        }

        public void Show( Point pt ) {
            Show( null, pt );
        }

        public void Show( ToolBarDropDownButton btn ) {
            if( btn == null )
                throw new ArgumentNullException( "btn" );

            if( btn.Owner == null )
                return;

            Menu active = null;
            // Before switching toolbars, the old entry is dropped only when it still points at
            // this menu, so another menu's entry is left alone.
            if( _owner != null && __activemenus.TryGetValue( _owner, out active ) && active == this )
                __activemenus.Remove( _owner );

            // If the button's owner is not an IToolBar, _owner becomes null and the menu shows
            // without a table entry.
            _owner = btn.Owner as IToolBar;
            // The button's location is turned into screen coordinates. A button placed in a menu
            // passes left = true, so its submenu opens beside it.
            Show( btn.Owner.OwnerForm, new Rectangle( btn.Owner.PointToScreen( btn.Bounds.Location ), btn.Bounds.Size ), btn.Placement == Placement.Menu );
        }

        public void Show( Form ownerform, Point pt ) {
            Show( ownerform ?? OwnerForm, new Rectangle( pt, Size.Empty ) );
        }

        public void Show( Form ownerform, Rectangle ownerbounds ) {
            Show( ownerform, ownerbounds, false );
        }

        public void Show( Form ownerform, Rectangle ownerbounds, bool left ) {
            // Nothing shows without an owner form or without controls. Bounds and alignment are
            // stored before MakeFloat because CalculateLocation reads them here and again in
            // OnHandleCreated.
            if( ownerform == null || _controls.Count < 1 )
                return;

            _ownerbounds = ownerbounds;
            _leftalign = left;

            MakeFloat( ownerform );

            FloatingForm.Location = CalculateLocation();
            Show();

            FloatingForm.Owner = ownerform;
        }

        protected override void OnHandleCreated( EventArgs e ) {
            base.OnHandleCreated( e );
            FloatingForm.Location = CalculateLocation();
        }

        /// <summary>
        /// Places the menu below the opener, or beside it when left-aligned, and flips it to the
        /// other side when it would run past the screen's work area, but never past the work
        /// area's top or left.
        /// </summary>
        private Point CalculateLocation() {
            // Example: work area 0,0 sized 1920 by 1040, opener at (1800,100) sized 40 by 20, menu
            // of 200 by 300. Placed below, x = min(1720, 1800) = 1720, and with 920 free below, y
            // = 120 - 1 = 119, overlapping the opener by one pixel. Left-aligned, only 80 remain
            // to the right, so x = 1800 - 200 = 1600 and y = 100.
            Rectangle workarea = Screen.GetWorkingArea( _ownerbounds.Location );
            Size size = GetPreferredSize( new Size( Int16.MaxValue, Int16.MaxValue ) );

            if( _leftalign ) {
                return new Point(
                    workarea.Right - _ownerbounds.Right < size.Width ? Math.Max( workarea.Left, _ownerbounds.Left - size.Width ) : _ownerbounds.Right - 1,
                    Math.Max( workarea.Top, Math.Min( workarea.Bottom - size.Height, _ownerbounds.Y ) ) );
            } else {
                return new Point(
                    Math.Max( workarea.Left, Math.Min( workarea.Right - size.Width, _ownerbounds.X ) ),
                    workarea.Bottom - _ownerbounds.Bottom < size.Height ? Math.Max( workarea.Top, _ownerbounds.Top - size.Height ) : _ownerbounds.Bottom - 1 );
            }
        }

        #region IToolBar interface
        public void SetToolTip( ToolBarCommandControl ctl ) {
            // nothing
        }

        public void ResetToolTip( ToolBarCommandControl ctl ) {
            // nothing
        }

        public void AdjustLayout() {
            if( FloatingForm != null )
                PerformLayout();
        }

        public override Size GetPreferredSize( Size proposedSize ) {
            Size clientSize = ConvertArea( new Rectangle( Point.Empty, proposedSize ), false ).Size;

            return ConvertArea( new Rectangle( Point.Empty, ToolBarLayout.GetPreferredSize( this, clientSize ) ), true ).Size;
        }

        protected override void OnLayout( LayoutEventArgs levent ) {
            ToolBarLayout.Layout( this );
        }

        protected virtual ToolBarLayout ToolBarLayout {
            get {
                return MenuLayout.Instance;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public ToolBar.ToolBarControlCollection ToolBarControls {
            get { return _controls; }
        }

        [DefaultValue( false )]
        public bool Vertical {
            get { return false; }
        }

        public Padding ContentPadding {
            get { return Padding.Empty; }
        }

        public virtual Size EmptySize {
            get { return new Size( 23, 23 ); }
        }

        public int Lines {
            get { return 1; }
        }

        [Browsable( false )]
        public Placement ControlPlacement {
            get { return Placement.Menu; }
        }

        /// <summary>
        /// The layout passes this to each control's GetPreferredSize, so items are measured against
        /// 300 by 22.
        /// </summary>
        public Size ButtonConstraints {
            get { return new Size( 300, 22 ); }
        }

        void IToolBar.PerformLayout()
        {
            PerformLayout();
        }

        bool IToolBar.Visible
        {
            get { return Visible; }
        }

        bool IFrame.IsHandleCreated
        {
            get { return IsHandleCreated; }
        }
        #endregion

        protected override void OnPaintBackground( PaintEventArgs pevent ) {
            base.OnPaintBackground( pevent );
            // The opener's rectangle is passed in client coordinates, so the renderer can draw
            // relative to the opener.
            DockManager.DefaultRenderer.DrawMenuBackground( pevent, ClientRectangle, RectangleToClient( _ownerbounds ) );
        }

        protected override void OnCorePaint( PaintEventArgs e ) {
            foreach( ToolBarControl child in _controls )
                if (child.Visible )
                    PaintControl( child, e );
        }

        protected override IMouseTarget GetMouseTargetAt( int x, int y ) {
            // Controls are tested in collection order, and the first visible, enabled one
            // containing the point wins. Otherwise the base class decides.
            foreach( ToolBarControl child in _controls )
                if ( child.Visible && child.Enabled )
                    if( child.Bounds.Contains( x, y ) )
                        return child;

            return base.GetMouseTargetAt( x, y );
        }

        /// <summary>
        /// Any click closes the menu, except a click on a drop-down button that has items, its own
        /// or its shared command's, which leaves this menu open to host the submenu.
        /// </summary>
        protected override void OnClickedItem( IMouseTargetClickedEventArgs e ) {
            ToolBarDropDownButton drop = e.ClickedItem as ToolBarDropDownButton;
            if( drop == null || (drop.OwnItems ? drop.ToolBarControls.Count : drop.Command.Commands.Count) == 0 )
                Hide();
        }

        protected override void OnVisibleChanged( EventArgs e ) {
            base.OnVisibleChanged( e );

            foreach( IToolBarControl child in _controls )
                child.OwnerVisibleChanged( e );
        }

        protected override DragCode GetDragCode( int x, int y ) {
            return DragCode.None;
        }

        private Rectangle OwnerBounds {
            get {
                return _ownerbounds;
            }
        }
    }
}
