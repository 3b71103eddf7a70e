/*
 * A drop-down button split into a main button part and an arrow. A point left of the arrow width
 * is treated as the button part, tracked in `_statebtn`; anything else goes to the inherited
 * drop-down logic, tracked by StateDrop. Releasing on the button part closes any open menu, then
 * runs the command's DoClick and raises Clicked. Unlike the base class, there is no separate
 * menu-bar case: every placement except Menu paints and measures the way a toolbar does.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using DockingFrames.CommandManager;

namespace DockingFrames{

    /// <summary>
    /// A special kind of a <see cref="ToolBarDropDownButton"/>.<br/>
    /// This field contains a normal part
    /// and the arrow at the bottom/right in which the user has
    /// ever <see cref="ButtonState.Pushed"/> or <see cref="ButtonState.Flat"/>.
    /// 
    /// </summary>
    public class ToolBarSplitButton : ToolBarDropDownButton
    {
        /// <summary>
        /// The state of the core of this button
        /// </summary>
        private ButtonState _statebtn;

        /// <summary>
        /// Creates a new field
        /// </summary>
        public ToolBarSplitButton()
            : this( null )
        {            
        }

        /// <summary>
        /// Creates a new field
        /// </summary>
        /// <param name="command">The command for this field, can be <c>null</c></param>
        public ToolBarSplitButton( SplitCommand command )
            : base( command )
        {
        }

        protected override Command CreateCommand()
        {
            return new SplitCommand();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            Rectangle bounds = ClientRectangle;

            switch( Placement )
            {
                case Placement.Menu:
                    if( Enabled )
                        DockManager.DefaultRenderer.DrawMenuGroupItem( e, bounds, StateDrop, false );
                    // Content is painted in the width left after reserving the arrow:
                    // MENUDROPWIDTH (20) in a menu, DROPWIDTH (12) elsewhere.
                    bounds.Width -= MENUDROPWIDTH;
                    break;
                default:
                    if( Enabled )
                        DockManager.DefaultRenderer.DrawDropDownButton( e, bounds, Vertical, false, _statebtn, StateDrop );
                    bounds.Width -= DROPWIDTH;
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
                    constraints.Width -= MENUDROPWIDTH;
                    size = MeasureContent( constraints );
                    size.Width += MENUDROPWIDTH;
                    return size;
                default:
                    constraints.Width -= DROPWIDTH;
                    // Outside a menu, the height is fixed to the default field height before
                    // measuring. For example, constraints of 100x40 are measured as 88 by
                    // DEFAULTSIZE.Height; content 60 wide gives a total width of 72.
                    constraints.Height = ToolBarControl.DEFAULTSIZE.Height;
                    size = MeasureContent( constraints );
                    size.Width += DROPWIDTH;
                    return size;
            }
        }

        /// <summary>
        /// Tells the click target from the arrow.
        /// </summary>
        private bool IsButtonArea( Point loc )
        {
            switch( Placement )
            {
                case Placement.ToolBar:
                    // For example, at a width of 40 on a toolbar, X from 0 to 27 is the button
                    // part and X from 28 to 39 is the arrow. All other placements use the 20-pixel
                    // menu arrow width instead.
                    return loc.X < Bounds.Width - DROPWIDTH;

                default:
                    return loc.X < Bounds.Width - MENUDROPWIDTH;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press on the arrow falls through to the base class, which opens the drop-down
            // menu.
            if( IsButtonArea( e.Location ) ){
                _statebtn = ButtonState.Pushed;
                Refresh();
            }
            else
                base.OnMouseDown( e );
        }

        protected override void OnMouseHover(EventArgs e)
        {
            // This replaces the base hover handler entirely. Only the tooltip is set, so hovering
            // in a menu does not open the drop-down.
            if( Owner != null )
                Owner.SetToolTip( this );
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The base enter handler, which highlights the arrow, is not called here.
            _statebtn = ButtonState.Checked;
            Refresh();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Movement over the button part is ignored; only movement over the arrow reaches the
            // base class.
            if( !IsButtonArea( e.Location ) )
                base.OnMouseMove( e );
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if( IsButtonArea( e.Location ) ){
                HideDropDownMenu();
                _statebtn = ButtonState.Checked;
                Refresh();

                if( ClientRectangle.Contains( e.Location ) ){
                    // This is a second bound on X using the toolbar arrow width, applied on top of
                    // IsButtonArea.
                    if( e.X <= Bounds.Width - DROPWIDTH ){
                        Command.DoClick();
                        if ( Clicked != null ){
                            Clicked( this, EventArgs.Empty );
                        }
                    }
                }
            }
            else
                base.OnMouseUp( e );
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // The button part is reset first. The base handler then leaves the arrow state alone
            // while the menu is still visible.
            _statebtn = ButtonState.Normal;
            Refresh();
            base.OnMouseLeave( e );
        }

        protected override void OnOwnerVisibleChanged( EventArgs e )
        {
            if( Owner != null && Owner.Visible ){
                // Each time the owner becomes visible, the command is asked to acquire its
                // shortcut again.
                Command.AcquireShortcut();
            }
        }

        /// <summary>
        /// Gets the command of this field
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public new SplitCommand Command
        {
            get
            {
                // The cast holds because both constructors and CreateCommand only supply a
                // SplitCommand.
                return (SplitCommand)base.Command;
            }
        }

        /// <summary>
        /// Informs observers that this button was pressed
        /// </summary>
        public event EventHandler Clicked;
    }

}
