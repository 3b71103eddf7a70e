using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DockingFrames.CommandManager;
using DockingFrames.Design;

namespace DockingFrames{

    /// <summary>
    /// A label in a ToolBar
    /// </summary>
    [Designer( typeof( ToolBarLabelDesigner ) )]
    public class ToolBarLabel : ToolBarCommandControl
    {
        /// <summary>
        /// Which aspect of a <see cref="LabelCommand"/> should be shown
        /// </summary>
        private Appearance _appearance;

        /// <summary>
        /// Creates a new field
        /// </summary>
        public ToolBarLabel()
            : this( null )
        {
        }

        /// <summary>
        /// Creates a new field
        /// </summary>
        /// <param name="command">a command for this field, can be <c>null</c></param>
        public ToolBarLabel( LabelCommand command )
            : base( command )
        {
        }

        /// <summary>
        /// Gets the default appearance
        /// </summary>
        protected virtual Appearance DefaultAppearance
        {
            get
            {
                // A menu bar shows text only, a toolbar shows the image only, and any other
                // placement, including menus, shows both.
                switch( Placement )
                {
                    case Placement.MenuBar:
                        return Appearance.Text;
                    case Placement.ToolBar:
                        return Appearance.Image;
                    default:
                        return Appearance.ImageAndText;
                }
            }
        }

        /// <summary>
        /// Paints the content of this field, called by <see cref="OnPaint"/>
        /// </summary>
        /// <param name="e">informtions about the paint request</param>
        /// <param name="bounds">the bounds of the content</param>
        protected virtual void PaintContent( PaintEventArgs e, Rectangle bounds )
        {
            // Without an owner there is no placement or orientation to paint against, so nothing
            // is drawn.
            if( Owner == null )
                return;

            LabelCommand command = Command;

            // choose appearance
            Appearance appearance = _appearance == Appearance.Default ? DefaultAppearance : _appearance;

            // draw image
            if ((appearance & Appearance.Image ) != 0 || Owner.ControlPlacement == Placement.Menu){
                Rectangle imageBounds;

                // The image slot is split off the front of the bounds, and bounds is then set to
                // the rest for the text.
                FrameRenderer.DivideRectangle( bounds, Vertical ? ToolBarControl.DEFAULTSIZE.Height : ToolBarControl.DEFAULTSIZE.Width,
                        Vertical, out imageBounds, out bounds );

                if( ( appearance & Appearance.Image ) != 0 )
                    DockManager.DefaultRenderer.DrawImage( e.Graphics, command.Image, imageBounds, command.Enabled );
            }

            // draw text
            if ((appearance & Appearance.Text ) != 0 || Owner.ControlPlacement == Placement.Menu || Owner.ControlPlacement == Placement.MenuBar ){
                DockManager.DefaultRenderer.DrawText( e, command.Text, bounds,
                    Owner.ControlPlacement == Placement.Menu ? StringAlignment.Near : StringAlignment.Center,
                    Vertical, command.Enabled );
            }
        }

        /// <summary>
        /// Measures the size of this control
        /// </summary>
        /// <param name="constraints">the maximal size of this control</param>
        /// <returns>the optimal size of this control</returns>
        protected virtual Size MeasureContent( Size constraints )
        {
            // Without a created owner handle there is no Graphics to measure with, and when
            // AutoSize is off the current size is kept, so the current Size is returned.
            if( Owner == null || !Owner.IsHandleCreated || !AutoSize )
                return Size;

            bool vertical = Owner.Vertical;
            Size size = constraints;
            // The size along the bar starts at 0 and grows with its parts, while the cross size
            // starts at the constraint.
            if( vertical )
                size.Height = 0;
            else
                size.Width = 0;

            Appearance appearance = _appearance == Appearance.Default ? DefaultAppearance : _appearance;
            if( ( appearance & Appearance.Image ) != 0 || Owner.ControlPlacement == Placement.Menu ){
                if( vertical ){
                    // The image reserves a default-sized slot and takes that space out of the
                    // constraint left over for the text.
                    size.Height += ToolBarControl.DEFAULTSIZE.Height;
                    size.Width = Math.Max( ToolBarControl.DEFAULTSIZE.Width, constraints.Width );
                    constraints.Height -= ToolBarControl.DEFAULTSIZE.Height;
                }
                else{
                    size.Width += ToolBarControl.DEFAULTSIZE.Width;
                    size.Height = Math.Max( ToolBarControl.DEFAULTSIZE.Height, constraints.Height );
                    constraints.Width -= ToolBarControl.DEFAULTSIZE.Width;
                }
            }

            if( ( appearance & Appearance.Text ) != 0 || Owner.ControlPlacement == Placement.Menu || Owner.ControlPlacement == Placement.MenuBar ){
                // The Graphics is created from the owner because that is where the text is drawn.
                using( Graphics gr = Owner.CreateGraphics() ){
                    Size text = DockManager.DefaultRenderer.MeasureText( gr, Command.Text, constraints, StringAlignment.Center, vertical );
                    // Eight pixels of padding are added to the text length.
                    if( vertical )
                        size.Height += text.Height + 8;
                    else
                        size.Width += text.Width + 8;
                }
            }

            return size;
        }

        protected override Command CreateCommand()
        {
            return new LabelCommand();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            PaintContent( e, ClientRectangle );
        }

        public override Size GetPreferredSize( Size constraints )
        {
            return MeasureContent( constraints );
        }

        /// <summary>
        /// Gets the command of this field
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public new LabelCommand Command
        {
            get
            {
                return (LabelCommand)base.Command;
            }
        }
        /// <summary>
        /// Which part of a command should be shown
        /// </summary>
        [DefaultValue(typeof(Appearance), "Default")]
        public Appearance Appearance
        {
            get
            {
                return _appearance;
            }
            set
            {
                if( value == _appearance )
                    return;

                _appearance = value;
                PerformLayout();
            }
        }
    }

}
