using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DockingFrames.CommandManager;
using DockingFrames.Design;

namespace DockingFrames{

    /// <summary>
    /// An element in a drop down menu.<br/>
    /// Normally you would use:
    /// <list type="">
    /// <item>a <see cref="ToolBarButton"/> in a normal <see cref="ToolBarControl"/></item>
    /// <item>a <see cref="ToolBarDropDownButton"/> in a menu <see cref="ToolBarControl"/></item>
    /// </list> 
    /// </summary>
    [Designer( typeof( ToolBarDropDownButtonDesigner ) )]
    public class ToolBarDropDownButton : ToolBarLabel
    {
        /// <summary>
        /// Width of the arrow at the bottom/right of this element
        /// when it is used as a drop down button.
        /// </summary>
        protected const int DROPWIDTH = 12;
        /// <summary>
        /// Width of the arrow at the bottom/right of this element
        /// when it is used in a menu
        /// </summary>
        protected const int MENUDROPWIDTH = 20;

        /// <summary>
        /// The drop down menu
        /// </summary>
        private Menu _menu;
        /// <summary>
        /// The state of the arrow at the bottom/right of this element
        /// </summary>
        private ButtonState _statedrop;
        /// <summary>
        /// <code>true</code> if this field owns its items
        /// </summary>
        private bool _ownItems;

        /// <summary>
        /// Creates a new field
        /// </summary>
        public ToolBarDropDownButton()
            : this( null )
        {
        }

        /// <summary>
        /// Creates a new field
        /// </summary>
        /// <param name="command">The command for this field, can be <c>null</c></param>
        public ToolBarDropDownButton( GroupCommand command )
            : base( command )
        {
            // The control owns its items only when it made its own group command; a command that
            // is shared is filled in by its rule, so the menu is then built on demand and
            // destroyed on hide.
            _ownItems = Command.AutoDestroy;
            if( _ownItems ){
                CreateDropDownMenu();
            }
        }

        protected override Command CreateCommand()
        {
            return new GroupCommand();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
                DestroyDropDownMenu();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Shows a drop down menu if there is no such menu already.
        /// </summary>
        public void ShowDropDownMenu()
        {
            // An open menu is hidden first, which for a shared command also disposes it, before it
            // is shown again.
            if( DropDownVisible ){
                HideDropDownMenu();
            }

            CreateDropDownMenu();

            // In design mode or without an owner the menu is created but never shown.
            if( Owner != null && !DesignMode ){
                _menu.Show( this );
            }
        }

        /// <summary>
        /// Hides the drop down menu which is visible
        /// </summary>
        public void HideDropDownMenu()
        {
            if( _menu != null && _menu.Visible ){
                _menu.Hide();

                // A menu that is not owned is rebuilt each time it is shown, so it is disposed as
                // soon as it hides.
                if( !_ownItems ){
                    DestroyDropDownMenu();
                }
            }
        }

        /// <summary>
        /// Creates the drop down menu
        /// </summary>
        private void CreateDropDownMenu()
        {
            if( _menu == null ){
                _menu = new Menu();
                _menu.VisibleChanged += new EventHandler( menu_VisibleChanged );
                // A shared command's items are made from its commands each time the menu is built.
                if( !_ownItems ){
                    foreach( Command command in Command.Commands ){
                        _menu.ToolBarControls.Add( command.CreateInstance() );
                    }
                }
            }
        }

        /// <summary>
        /// Destroys the drop down menu
        /// </summary>
        private void DestroyDropDownMenu()
        {
            if( _menu != null ){
                // The handler is detached before disposing so that the disposal cannot call back
                // into a menu that is being destroyed.
                _menu.VisibleChanged -= new EventHandler( menu_VisibleChanged );
                _menu.Dispose();
                _menu = null;
            }
        }

        /// <summary>
        /// Tells whether the drop down menu of this field is visible
        /// </summary>
        protected bool DropDownVisible
        {
            get
            {
                return _menu != null && _menu.Visible;
            }
        }

        private void menu_VisibleChanged( object sender, EventArgs e )
        {
            // While the menu is open the arrow stays Flat, meaning open, and OnMouseEnter leaves
            // that state alone.
            _statedrop = _menu.Visible ? ButtonState.Flat : ButtonState.Normal;
            Refresh();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            Rectangle bounds = ClientRectangle;
            switch( Placement )
            {
                case Placement.Menu:
                    if( Enabled )
                        DockManager.DefaultRenderer.DrawMenuGroupItem( e, bounds, _statedrop, true );
                    // The arrow strip is taken off the right so that the label content is not
                    // drawn under it; the menu bar keeps its full width.
                    bounds.Width -= MENUDROPWIDTH;
                    break;
                case Placement.ToolBar:
                    if( Enabled )
                        DockManager.DefaultRenderer.DrawDropDownButton( e, bounds, Vertical, true, _statedrop, _statedrop );
                    bounds.Width -= DROPWIDTH;
                    break;
                default:
                    if( Enabled )
                        DockManager.DefaultRenderer.DrawMenuBarButton( e, bounds, _statedrop, Vertical );
                    break;
            }

            PaintContent( e, bounds );
        }

        public override Size GetPreferredSize( Size constraints )
        {
            Size size;
            switch( Placement )
            {
                case Placement.Menu:
                    // The arrow width is taken out before measuring and added back after.
                    constraints.Width -= MENUDROPWIDTH;
                    size = MeasureContent( constraints );
                    size.Width += MENUDROPWIDTH;
                    return size;
                case Placement.ToolBar:
                    constraints.Width -= DROPWIDTH;
                    size = MeasureContent( constraints );
                    size.Width += DROPWIDTH;
                    return size;
                default:
                    return MeasureContent( constraints );
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if( _statedrop == ButtonState.Flat )
                return;

            _statedrop = ButtonState.Checked;
            Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ShowDropDownMenu();
        }

        protected override void OnMouseHover( EventArgs e )
        {
            base.OnMouseHover( e );
            // In a menu, hovering opens the submenu without a click.
            if( Placement == Placement.Menu )
                ShowDropDownMenu();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave( e );

            // The hot state is kept while the menu is open, so the button still looks active.
            if( _menu == null || !_menu.Visible){
                _statedrop = ButtonState.Normal;
                Refresh();
            }
        }

        protected override void OnFocusNext()
        {
            HideDropDownMenu();
        }

        /// <summary>
        /// Gets the state of the arrow at the bottom/right of this element
        /// </summary>
        protected ButtonState StateDrop
        {
            get
            {
                return _statedrop;
            }
        }

        /// <summary>
        /// Gets the command of this field
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public new GroupCommand Command
        {
            get
            {
                return (GroupCommand)base.Command;
            }
        }
        /// <summary>
        /// Gets the list of items, this property uses the drop down menu to
        /// store these items.
        /// </summary>
        /// <exception cref="NotSupportedException">if <see cref="OwnItems"/> is <code>false</code></exception>
        [Browsable( true )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        [Editor( typeof( SearcherEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
        public ToolBar.ToolBarControlCollection ToolBarControls
        {
            get
            {
                // A shared command has no items list of its own to edit, so this throws.
                if( !_ownItems )
                    throw new NotSupportedException( "Element is bound to ctl" );

                return _menu.ToolBarControls;
            }
        }

        /// <summary>
        /// Gets a <code>boolean</code> telling whether this field manages its items.<br/>
        /// This is <code>true</code> per default. A <code>false</code> value tells that
        /// multiple elements in several menus are controlled by one rule. In this case this
        /// element does not manage any items.
        /// </summary>
        [Browsable( false )]
        public bool OwnItems
        {
            get
            {
                return _ownItems;
            }
        }
    }

}
