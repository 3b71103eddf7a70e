/*
 * A toolbar field that paints itself as a button and reports clicks. Mouse handlers move `_state`
 * between Normal, Checked (hot) and Pushed, and repaint on every change. OnPaint draws a
 * background chosen by Placement, then the label content. When the owner is a menu, the content is
 * followed by the command's shortcut text, aligned to the far edge, and MeasureContent reserves
 * room for it. A release inside the button runs the command's DoClick first and then raises
 * Clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DockingFrames.CommandManager;

namespace DockingFrames{

    /// <summary>
    /// An implementation of a field which can be used
    /// in some <see cref="ToolBarControl"/>
    /// </summary>
    public class ToolBarButton : ToolBarLabel
    {
        /// <summary>
        /// The state this button is in. Used to paint the button.
        /// </summary>
        private ButtonState _state;

        /// <summary>
        /// Creates a new field
        /// </summary>
        public ToolBarButton()
            : this(null)
        {           
        }

        /// <summary>
        /// Creates a new field
        /// </summary>
        /// <param name="command">The command for this field, can be <c>null</c></param>
        public ToolBarButton( ButtonCommand command )
            : base( command )
        {
        }

        protected override void PaintContent( PaintEventArgs e, Rectangle bounds )
        {
            base.PaintContent( e, bounds );
            // Shortcut text is drawn only when the owner is a menu and the command has a shortcut.
            // It uses the same bounds as the label but far alignment, so it sits at the right
            // edge.
            if (Owner != null && Owner.ControlPlacement == Placement.Menu && Command.Shortcut != Keys.None)
            {
                DockManager.DefaultRenderer.DrawText( e, Command.Shortcut.ToString(), bounds, StringAlignment.Far, false, Command.Enabled );
            }
        }

        protected override Size MeasureContent( Size constraints )
        {
            Size shortcut = Size.Empty;
            // CreateGraphics needs a window handle. Without one, `shortcut` stays Size.Empty and
            // adds nothing to the result.
            if (Owner != null && Owner.IsHandleCreated && Owner.ControlPlacement == Placement.Menu && Command.Shortcut != Keys.None)
            {
                using (Graphics gr = Owner.CreateGraphics())
                {
                    shortcut = DockManager.DefaultRenderer.MeasureText(gr, Command.Shortcut.ToString(), constraints, StringAlignment.Far, false);
                }
            }
            // The shortcut width is taken out before the label is measured and added back
            // afterwards. For example, with a constraint width of 200 and a 40x16 shortcut, the
            // label is measured within 160; if it returns 90x22, the result is 130x22.
            constraints.Width -= shortcut.Width;

            Size size = base.MeasureContent(constraints);
            return new Size(size.Width + shortcut.Width, Math.Max(size.Height, shortcut.Height));
        }

        protected override Command CreateCommand()
        {
            // Called from the base constructor when no command is passed in, so this class's own
            // fields are not yet set when it runs.
            return new ButtonCommand();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            ButtonState state = _state;
            // A checked command shows as pushed and checked only while the mouse is not hovering
            // or pressing. Any mouse state takes precedence over it.
            if (Command.Checked && state == ButtonState.Normal)
            {
                state = ButtonState.Pushed | ButtonState.Checked;
            }

            // A disabled button draws no background frame, only its content.
            if( Enabled ){
                switch (Placement)
                {
                    case Placement.Menu:
                        DockManager.DefaultRenderer.DrawMenuItem(e, ClientRectangle, state);
                        break;
                    case Placement.MenuBar:
                        DockManager.DefaultRenderer.DrawMenuBarButton(e, ClientRectangle, state, Vertical);
                        break;
                    default:
                        DockManager.DefaultRenderer.DrawButton(e, ClientRectangle, state, Vertical);
                        break;
                }
            }
            PaintContent( e, ClientRectangle );
        }

        protected override void OnMouseDown( MouseEventArgs e )
        {
            // Pressing only shows the pushed look; the click itself waits for OnMouseUp.
            _state = ButtonState.Pushed;
            Refresh();
        }

        protected override void OnMouseMove( MouseEventArgs e )
        {
            if( e.Button != MouseButtons.Left )
                return;

            // While the left button is held, dragging outside shows the hot look and dragging back
            // in shows pushed again.
            ButtonState state = 
                ClientRectangle.Contains( e.Location ) ? ButtonState.Pushed : ButtonState.Checked;

            if( state != _state ){
                _state = state;
                Refresh();
            }
        }

        protected override void OnMouseUp( MouseEventArgs e )
        {
            // The click fires only if the release happens inside the bounds, so dragging off the
            // button cancels it.
            _state = ButtonState.Checked;
            Refresh();

            if( ClientRectangle.Contains( e.Location ) ){
                Command.DoClick();
                if( Clicked != null ){
                    Clicked( this, EventArgs.Empty );
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter( e );
            _state = ButtonState.Checked;
            Refresh();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave( e );
            // Going back to Normal lets the checked-command look in OnPaint apply again.
            _state = ButtonState.Normal;
            Refresh();
        }

        protected override void OnOwnerVisibleChanged( EventArgs e )
        {
            if( Owner != null && Owner.Visible ){
                Command.AcquireShortcut();
            }
        }

        /// <summary>
        /// Gets the command of this field
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public new ButtonCommand Command
        {
            get
            {
                // The cast holds because both constructors and CreateCommand only supply a
                // ButtonCommand.
                return (ButtonCommand)base.Command;
            }
        }

        /// <summary>
        /// Informs observers that this button was clicked
        /// </summary>
        public event EventHandler Clicked;
    }

}
