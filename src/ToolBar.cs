/*
 * Implements a dockable toolbar that lays out a collection of controls through a replaceable
 * layout, a table layout by default. While docked, it also shows a grip and an extension button at
 * its edges. The nested collection sets each control's owner on insert and clears it on removal,
 * and each change to its contents triggers AdjustLayout and Refresh on the toolbar. Painting and
 * mouse hit-testing skip overflown controls; the extension button lists those in a popup menu
 * instead. Tooltips come from the hovered control's command and share one ToolTip that is created
 * on first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using DockingFrames.CommandManager;

namespace DockingFrames{
	/// <summary>
	/// Toolbar for <code>DockingFrames</code>.
	/// </summary>
	[ToolboxBitmap( typeof( ToolBar ), "std_new" )]
	[Designer( typeof( DockingFrames.Design.ToolBarDesigner ) )]
	[ToolboxItem( true )]
	public class ToolBar : DockingFrame, IToolBar, IFrame {
        /// <summary>
        /// Holds the toolbar's controls; through the collection's hooks, adding or removing makes
        /// this toolbar the control's owner or clears it.
        /// </summary>
        private ToolBarControlCollection _controls;
        private ExtensionButton _extensionbtn;
        private Grip _grip;
        private ToolTip _tooltip;
        /// <summary>
        /// The control whose tooltip is showing, or was last asked for; null when none.
        /// </summary>
        private ToolBarCommandControl _currenttooltipped;

        /// <summary>
        /// Number of lines the bar may use, kept in the range 1 to 4 by the Lines setter.
        /// </summary>
        private int _lines = 1;
        private bool _gripvisible = true;
        private bool _extensionbtnvisible = true;
        private bool _showtooltips = true;

        /// <summary>
		/// Constructs a new ToolBar without parent.
		/// </summary>
        public ToolBar() {
            _controls = new ToolBarControlCollection( this );
            _extensionbtn = new ExtensionButton( this );
            _grip = new Grip( this );

            // SupportsTransparentBackColor must be set before BackColor is made transparent,
            // because Windows Forms rejects a transparent BackColor on a control without that
            // style.
            SetStyle( ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true );
            BackColor = Color.Transparent;

            // AutoSize and its mode are set while layout is suspended, so that ResumeLayout(true)
            // runs a single layout pass with both in effect.
            SuspendLayout();

            AutoSize = true;
            SetAutoSizeMode( AutoSizeMode.GrowAndShrink );

            ResumeLayout( true );
        }

        protected override void Dispose( bool disposing ) {
            // A finalizer leaves the controls alone: they are finalized themselves.
            if (disposing) {
                // Walks from the end so indices stay valid while controls are disposed; Clear then
                // detaches the owner of any control still listed, through OnClear.
                for (int i = _controls.Count - 1; i >= 0; i--) {
                    _controls[i].Dispose();
                }
                _controls.Clear();

                // The ToolTip is created only on first use, so it may still be null here.
                if (_tooltip != null) {
                    _tooltip.Dispose();
                    _tooltip = null;
                }
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Hovering the same control again returns early, so the tip is not hidden and reshown.
        /// Otherwise any old tip is hidden and the new control is recorded even when no tip will
        /// show, so a later ResetToolTip for it still matches.
        /// </summary>
        public void SetToolTip( ToolBarCommandControl ctl ) {
            if (ctl == _currenttooltipped)
                return;

            if (_tooltip != null) {
                _tooltip.Hide( this );
                _tooltip.Active = false;
            }
            _currenttooltipped = ctl;

            // A tip shows only when tooltips are on and the command's ToolTipText is neither null
            // nor empty.
            if (_showtooltips && ctl != null && !string.IsNullOrEmpty( _currenttooltipped.Command.ToolTipText )) {
                Point mouse = PointToClient( Control.MousePosition );
                Cursor c = Cursor.Current;
                // Moves the tip below the cursor image: cursor height minus hotspot gives the
                // pixels under the pointer tip.
                if (c != null)
                    mouse.Y += (c.Size.Height - c.HotSpot.Y);

                // Reading the ToolTip property here creates _tooltip if needed, which is what lets
                // the next line read _tooltip.AutoPopDelay without a null check.
                ToolTip.Active = true;
                ToolTip.Show( _currenttooltipped.Command.ToolTipText, this, mouse, _tooltip.AutoPopDelay );
            }
        }

        /// <summary>
        /// Stops showing the tooltip for <code>command</code>.
        /// </summary>
        public void ResetToolTip( ToolBarCommandControl command ) {
            // Only the control currently tipped can clear the tip; a call for any other control is
            // ignored.
            if (_tooltip != null && _currenttooltipped == command) {
                _tooltip.Hide( this );
                _tooltip.Active = false;
                _currenttooltipped = null;
            }
        }

        /// <summary>
        /// Gets the ToolTip for this ToolBar.
        /// </summary>
        private ToolTip ToolTip {
            // Creates the ToolTip on first request, so toolbars that never show a tip never
            // allocate one.
            get {
                if (_tooltip == null) {
                    _tooltip = new ToolTip();
                }
                return _tooltip;
            }
        }

        public virtual void AdjustLayout() {
            // Inside a DockingArea the area decides this bar's size and position, so the area
            // itself is asked to lay out. Elsewhere, Size is reset to empty before layout so that
            // the AutoSize setting sizes the bar afresh, letting it shrink as well as grow.
            if (Parent is DockingArea) {
                Parent.PerformLayout( this, "Controls" );
            }
            else {
                Size = Size.Empty;
                PerformLayout();
            }
        }

        protected override void OnParentChanged( EventArgs e ) {
            // Caption and border appear only while floating.
            HasCaption = HasBorder = IsFloating;
            base.OnParentChanged( e );
        }

        /// <summary>
        /// The proposed outer size is converted to a layout area with ConvertArea, the layout
        /// computes its preferred area, and ConvertArea with the opposite flag turns that back into
        /// an outer size.
        /// </summary>
        public override Size GetPreferredSize( Size proposedSize ) {
            Size suggestedPartitionSize = ConvertArea( new Rectangle( new Point( 0, 0 ), proposedSize ), false ).Size;

            Size preferredPartitionSize = ToolBarLayout.GetPreferredSize( this, suggestedPartitionSize );

            return ConvertArea( new Rectangle( new Point( 0, 0 ), preferredPartitionSize ), true ).Size;
        }

        protected override void OnLayout( LayoutEventArgs levent ) {
            // Grip and extension button claim the edges here, and ContentPadding reserves the same
            // room for them.
            Rectangle area = CoreRectangle;

            // grip and extension button
            if (!IsFloating) {
                if (Vertical) {
                    if (_gripvisible) {
                        // A vertical bar puts the grip across its top edge and the extension
                        // button across its bottom edge, each spanning the full width.
                        _grip.Bounds = new Rectangle( area.Location, new Size( area.Width, Grip.WIDTH ) );
                    }
                    if (_extensionbtnvisible) {
                        _extensionbtn.Bounds = new Rectangle( area.X, area.Bottom - ExtensionButton.WIDTH, area.Width, ExtensionButton.WIDTH );
                    }
                }
                else {
                    if (_gripvisible) {
                        _grip.Bounds = new Rectangle( area.Location, new Size( Grip.WIDTH, area.Height ) );
                    }
                    if (_extensionbtnvisible) {
                        // For a horizontal area at 0,0 that is 200 pixels wide, the button starts
                        // at x = 200 − 13 = 187 and spans the full height.
                        _extensionbtn.Bounds = new Rectangle( area.Right - ExtensionButton.WIDTH, area.Y, ExtensionButton.WIDTH, area.Height );
                    }
                }
            }

            // everything else
            ToolBarLayout.Layout( this );

            Invalidate();
        }

        /// <summary>
        /// Gives 60 pixels along the bar and the default control width plus 2 across it, with the
        /// two numbers swapped between orientations.
        /// </summary>
        public virtual Size EmptySize {
            get {
                if (Vertical)
                    return new Size( ToolBarControl.DEFAULTSIZE.Width + 2, 60 );
                else
                    return new Size( 60, ToolBarControl.DEFAULTSIZE.Width + 2 );
            }
        }

        /// <summary>
        /// Int16.MaxValue leaves the length unlimited, and the default control size limits the side
        /// across the bar.
        /// </summary>
        public virtual Size ButtonConstraints {
            get {
                if (Vertical)
                    return new Size( ToolBarControl.DEFAULTSIZE.Width, Int16.MaxValue );
                else
                    return new Size( Int16.MaxValue, ToolBarControl.DEFAULTSIZE.Height );
            }
        }

        protected virtual ToolBarLayout ToolBarLayout {
            get { return TableLayout.Instance; }
        }

        /// <summary>
        /// Space the layout must leave free for the grip and extension button; zero when
        /// floating, since those are then neither drawn nor hit-tested.
        /// </summary>
        public virtual Padding ContentPadding {
            get {
                Padding result = Padding.Empty;

                // When docked horizontally with both parts visible, for example, the result is
                // Left = Grip.WIDTH and Right = 13, which matches the bounds that OnLayout
                // assigns.
                if (!IsFloating) {
                    if (_gripvisible) {
                        if (Vertical)
                            result.Top = Grip.WIDTH;
                        else
                            result.Left = Grip.WIDTH;
                    }
                    if (_extensionbtnvisible) {
                        if (Vertical)
                            result.Bottom = ExtensionButton.WIDTH;
                        else
                            result.Right = ExtensionButton.WIDTH;
                    }
                }

                return result;
            }
        }

        protected override void OnCorePaintBackground( PaintEventArgs pevent ) {
            DockManager.DefaultRenderer.DrawToolBarBackground( pevent, DisplayRectangle, Parent is DockingArea, !IsFloating && Vertical );
        }

        protected override void OnCorePaint( PaintEventArgs e ) {
            // Grip and extension button are painted only while docked, matching OnLayout and
            // GetMouseTargetAt.
            if (!IsFloating) {
                if (_gripvisible)
                    PaintControl( _grip, e );

                if (_extensionbtnvisible)
                    PaintControl( _extensionbtn, e );
            }

            // Overflown controls are skipped; the extension button lists them instead.
            foreach (ToolBarControl ctl in _controls) {
                if (ctl.Visible && !ctl.Overflown)
                    PaintControl( ctl, e );
            }
        }

        public ToolBarControl GetToolBarControlAt( int x, int y ) {
            // Returns null for the grip, the extension button or anything the base reports,
            // because only members of the collection pass the check.
            ToolBarControl ctl = GetMouseTargetAt( x, y ) as ToolBarControl;
            if (_controls.Contains( ctl ))
                return ctl;
            return null;
        }

        protected override IMouseTarget GetMouseTargetAt( int x, int y ) {
            // Controls are tested first, in collection order, and the first hit wins. Hidden,
            // disabled and overflown controls cannot be hit, then the grip and extension button
            // are tried, and only after those the base.
            foreach (ToolBarControl ctl in _controls) {
                if (ctl.Visible && ctl.Enabled && !ctl.Overflown) {
                    Rectangle r = ctl.Bounds;
                    if (r.Contains( x, y ))
                        return ctl;
                }
            }

            if (!IsFloating) {
                if (_gripvisible && _grip.Bounds.Contains( x, y ))
                    return _grip;

                if (_extensionbtnvisible && _extensionbtn.Bounds.Contains( x, y ))
                    return _extensionbtn;
            }

            return base.GetMouseTargetAt( x, y );
        }

        protected override void OnVisibleChanged( EventArgs e ) {
            base.OnVisibleChanged( e );
            // Runs after the base so each control sees the bar's new visibility.
            foreach (IToolBarControl ctl in _controls) {
                ctl.OwnerVisibleChanged( e );
            }
        }

        #region toolbarcontrol access

        /// <summary>
        /// The collection of <code>ToolBarControl</code>.
        /// </summary>
        [Browsable( true )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content ), Editor( typeof( DockingFrames.Design.SearcherEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
        public ToolBarControlCollection ToolBarControls {
            get { return _controls; }
        }

        /// <summary>
        /// The number of lines this ToolBar will use, 1..4.
        /// </summary>
        public int Lines {
            get { return _lines; }
            set {
                // Clamps to 1..4; an unchanged value skips the relayout.
                value = Math.Max( 1, Math.Min( 4, value ) );
                if (value == _lines)
                    return;

                _lines = value;
                // Only a changed value reaches here, and it causes a relayout.
                AdjustLayout();
            }
        }

        [Browsable( false )]
        public virtual Placement ControlPlacement {
            get { return Placement.ToolBar; }
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override Size CoreSize {
            get {
                return base.CoreSize;
            }
            set {
                base.CoreSize = value;
            }
        }

        [DefaultValue( true )]
        public bool ExtensionButtonVisible {
            get { return _extensionbtnvisible; }
            set {
                if (value == _extensionbtnvisible)
                    return;

                _extensionbtnvisible = value;
                // ContentPadding depends on this flag, so the layout is redone.
                AdjustLayout();
            }
        }

        [DefaultValue( true )]
        public bool GripVisible {
            get { return _gripvisible; }
            set {
                if (value == _gripvisible)
                    return;

                _gripvisible = value;
                // ContentPadding depends on this flag, so the layout is redone.
                AdjustLayout();
            }
        }

        [Browsable( true ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public override DockStyle Dock {
            get {
                return base.Dock;
            }
            set {
                base.Dock = value;
            }
        }

        public bool ShowToolTips {
            get { return _showtooltips; }
            set {
                if (value == _showtooltips)
                    return;

                _showtooltips = value;
                // Passes the current control so any tip showing is hidden; when turned off,
                // SetToolTip then refuses new tips.
                ResetToolTip( _currenttooltipped );
            }
        }
        #endregion

        #region IToolBar Members

        /// <summary>
        /// Explicit IToolBar members let the control collection, which knows only the interface,
        /// start a layout and read visibility.
        /// </summary>
        void IToolBar.PerformLayout() {
            PerformLayout();
        }

        bool IToolBar.Visible {
            get { return Visible; }
        }

        #endregion

        #region IFrame Members

        bool IFrame.IsHandleCreated {
            get { return IsHandleCreated; }
        }

        #endregion

        /// <summary>
        /// A collection of <code>ToolBarControl</code>.
        /// </summary>
        public class ToolBarControlCollection : CollectionBase {
            private IToolBar _owner;

            /// <summary>
            /// Creates a new ToolBarControlCollection
            /// </summary>
            /// <param name="owner">The owner of this collection</param>
            public ToolBarControlCollection( IToolBar owner ) {
                // Every later hook talks to this owner, so a null owner is rejected at once.
                if (owner == null)
                    throw new ArgumentNullException( "owner" );
                _owner = owner;
            }

            public void Add( ToolBarControl value ) {
                List.Add( value );
            }

            /// <summary>
            /// Items are added to InnerList directly, with validation and owner setting called by
            /// hand, so no per-item relayout runs; one AdjustLayout and Refresh follow at the end.
            /// A null array does nothing.
            /// </summary>
            public void AddRange( ToolBarControl[] values ) {
                if (values == null)
                    return;

                foreach (ToolBarControl value in values) {
                    OnValidate( value );
                    OnInsert( InnerList.Count, value );
                    InnerList.Add( value );
                }
                OnAddRangeComplete( values );
            }

            public void Insert( int index, ToolBarControl value ) {
                List.Insert( index, value );
            }
            public void Remove( ToolBarControl value ) {
                List.Remove( value );
            }

            public ToolBarControl this[int index] {
                get { return (ToolBarControl)List[index]; }
                // Replacing an element by index is not supported and always throws; use Remove and
                // Insert instead.
                set { throw new NotSupportedException(); }
            }

            public int IndexOf( ToolBarControl value ) {
                return List.IndexOf( value );
            }

            public bool Contains( ToolBarControl value ) {
                return List.Contains( value );
            }

            protected override void OnValidate( object value ) {
                // A value that is not a ToolBarControl becomes null through the cast, so the base
                // check rejects it just as it rejects null. A control already owned by another
                // toolbar is refused, while re-adding to the same owner passes.
                ToolBarControl ctl = value as ToolBarControl;
                base.OnValidate( ctl );
                if (ctl != null && ctl.Owner != null && ctl.Owner != _owner)
                    throw new Exception( "can only be assigned to one toolbar" );
            }

            /// <summary>
            /// The owner is set before the item enters the list.
            /// </summary>
            protected override void OnInsert( int index, object value ) {
                ((ToolBarControl)value).SetOwnerCore( _owner );
            }

            protected override void OnRemove( int index, object value ) {
                ((ToolBarControl)value).SetOwnerCore( null );
            }

            /// <summary>
            /// Runs before the list empties, so each control still listed is detached.
            /// </summary>
            protected override void OnClear() {
                foreach (ToolBarControl ctl in this.List) {
                    ctl.SetOwnerCore( null );
                }
            }

            protected virtual void OnAddRangeComplete( object[] values ) {
                _owner.AdjustLayout();
                _owner.Refresh();
            }

            protected override void OnInsertComplete( int index, object value ) {
                _owner.AdjustLayout();
                _owner.Refresh();
            }

            protected override void OnRemoveComplete( int index, object value ) {
                _owner.AdjustLayout();
                _owner.Refresh();
            }

            protected override void OnClearComplete() {
                _owner.AdjustLayout();
                _owner.Refresh();
            }
        }

        /// <summary>
        /// A button on the right or bottom border of the <code>ToolBar</code> that opens a list
        /// of all overflown <code>ToolBarControls</code>.
        /// </summary>
        private class ExtensionButton : IMouseTarget {
            /// <summary>
            /// Side length in pixels.
            /// </summary>
            public const int WIDTH = 13;

            private ToolBar _owner;
            private ButtonState _state;
            /// <summary>
            /// Starts as a 13 by 13 square until OnLayout gives it real bounds.
            /// </summary>
            private Rectangle _bounds = new Rectangle( 0, 0, WIDTH, WIDTH );

            /// <summary>
            /// Creates a new ExtensionButton
            /// </summary>
            /// <param name="owner">The owner of this button</param>
            public ExtensionButton( ToolBar owner ) {
                if (owner == null)
                    throw new ArgumentNullException( "owner" );
                _owner = owner;
            }

            void IMouseTarget.Paint( PaintEventArgs e ) {
                // Draws in the button's own coordinates, with the origin at its top-left corner
                // and the size of its bounds.
                DockManager.DefaultRenderer.DrawExtensionButton( e,
                    new Rectangle( Point.Empty, _bounds.Size ), _state, _owner.Vertical );
            }

            void IMouseTarget.MouseDown( MouseEventArgs e ) {
                // Pressing shows the pushed look, releasing and entering show the checked hover
                // look, and leaving restores the normal look; each change repaints only the
                // button's area.
                _state = ButtonState.Pushed;
                _owner.Refresh( _bounds );
            }

            void IMouseTarget.MouseMove( MouseEventArgs e ) {
                // ignore
            }

            void IMouseTarget.MouseUp( MouseEventArgs e ) {
                _state = ButtonState.Checked;
                _owner.Refresh( _bounds );
                // The release point is compared with the button's own rectangle, so the menu opens
                // only when the mouse is released over the button.
                if (new Rectangle( Point.Empty, _bounds.Size ).Contains( e.Location ))
                    ShowMenu();
            }

            /// <summary>
            /// Opens a menu below a horizontal bar, or beside a vertical one, with an instance of
            /// the command of each overflown control; the menu is disposed when it hides.
            /// </summary>
            private void ShowMenu() {
                Menu menu = new Menu();
                foreach (ToolBarControl ctl in _owner.ToolBarControls) {
                    // Each overflown command gets a fresh instance, because a control already
                    // belonging to this toolbar would be refused by the menu's collection.
                    ToolBarCommandControl command = ctl as ToolBarCommandControl;
                    if (ctl.Overflown && command != null)
                        menu.ToolBarControls.Add( command.Command.CreateInstance() );
                }
                menu.Show( _owner.OwnerForm, _owner.RectangleToScreen( _bounds ), _owner.Vertical );
                // The hide handler is attached only to a menu that actually showed; one that did
                // not is disposed straight away.
                if (menu.Visible)
                    menu.VisibleChanged += new EventHandler( menu_VisibleChanged );
                else
                    menu.Dispose();
            }

            private void menu_VisibleChanged( object sender, EventArgs e ) {
                Menu menu = (Menu)sender;
                // Disposed once the event that hid it is done with it.
                if (!menu.Visible)
                    _owner.BeginInvoke( new MethodInvoker( menu.Dispose ) );
            }

            void IMouseTarget.MouseEnter( EventArgs e ) {
                _state = ButtonState.Checked;
                _owner.Refresh( _bounds );
            }

            void IMouseTarget.MouseHover( EventArgs e ) {
                // ignore
            }

            void IMouseTarget.MouseLeave( EventArgs e ) {
                _state = ButtonState.Normal;
                _owner.Refresh( _bounds );
            }

            void IMouseTarget.FocusNext() {
                // ignore
            }

            public Rectangle Bounds {
                get { return _bounds; }
                set { _bounds = value; }
            }

            /// <summary>
            /// Always reports visible and enabled; the toolbar checks its own visibility flag for
            /// this button before painting or hit-testing it.
            /// </summary>
            public bool Visible {
                get { return true; }
            }

            public bool Enabled {
                get { return true; }
            }

            public bool Overflown {
                get { return false; }
            }
        }
    }
}
