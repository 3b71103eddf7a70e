using System.Drawing;
using System.Windows.Forms;

namespace DockingFrames{

    /// <summary>
    /// A seperator of some <see cref="ToolBarControl"/>
    /// </summary>
    public class ToolBarSeparator : ToolBarControl, IToolBarSpanControl
    {
        /// <summary>
        /// Width of this field when it is horizontal
        /// </summary>
        public const int WIDTH = 7;
        /// <summary>
        /// Height of this field when it is in a menu
        /// </summary>
        public const int MENUHEIGHT = 1;

        protected override void OnPaint( PaintEventArgs e )
        {
            // Inside a menu the separator is drawn as a menu line; elsewhere it follows the
            // owner's orientation, so Owner must not be null here.
            if( Placement == Placement.Menu ){
                DockManager.DefaultRenderer.DrawMenuSeparator( e, ClientRectangle );
            }
            else{
                DockManager.DefaultRenderer.DrawSeparator( e, ClientRectangle, Owner.Vertical );
            }
        }

        /// <summary>
        /// Gets the height of this control when <see cref="ToolBarControl.Vertical"/> is <c>false</c>.
        /// </summary>
        /// <param name="constraints">constraints</param>
        /// <returns>the height</returns>
        public override Size GetPreferredSize( Size constraints )
        {
            // In a menu it is 1 by 1, since the owner stretches it across the menu's width.
            if( Placement == Placement.Menu ){
                return new Size( MENUHEIGHT, MENUHEIGHT );
            }
            else if( Vertical ){
                // In vertical mode the horizontal size is turned on its side.
                return new Size( ToolBarControl.DEFAULTSIZE.Height, WIDTH );
            }
            else{
                return new Size( WIDTH, ToolBarControl.DEFAULTSIZE.Height );
            }
        }

        /// <summary>
        /// Tells this control's owner that this control should be stretched.
        /// </summary>
        public bool Stretch
        {
            get
            {
                // This always returns true, so the owner stretches it across the bar.
                return true;
            }
        }
    }

}
