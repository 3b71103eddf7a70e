using System;
using System.Drawing;
using System.Windows.Forms;

namespace DockingFrames {
    /// <summary>
    /// Controls how <see cref="ToolBarControl"/>s are placed on a <see cref="ToolBar"/>
    /// </summary>
    public abstract class ToolBarLayout {
        /// <summary>
        /// Calculates a layout, if <paramref name="perform"/> is true then all controls are resized
        /// and re-positioned (optional operation).
        /// </summary>
        /// <param name="owner">the Toolbar to operate on</param>
        /// <param name="location">the first position of the layout</param>
        /// <param name="size">maximum size that can be used</param>
        /// <param name="perform">whether to perform or to do a "test-drive"</param>
        /// <returns>the minimum size used</returns>
        protected abstract Size ControlsLayout( IToolBar owner, Point location, Size size, bool perform );

        /// <summary>
        /// This method is called to initialize a layout and do some additional calculations.
        /// </summary>
        public virtual void Initialize() {
            // do nothing
        }

        /// <summary>
        /// Layouts all controls that belong to a <see cref="ToolBar"/> inside its core rectangle minus its content padding.
        /// </summary>
        public void Layout( IToolBar owner ) {
            // The area to lay out is the core rectangle shrunk by the owner's content padding on
            // every side.
            if( owner == null )
                throw new ArgumentNullException( "owner" );

            Rectangle bounds = owner.CoreRectangle;
            Padding padding = owner.ContentPadding;
            bounds.Offset( padding.Left, padding.Top );
            bounds.Width -= padding.Horizontal;
            bounds.Height -= padding.Vertical;

            ControlsLayout( owner, bounds.Location, bounds.Size, true );
        }

        /// <summary>
        /// Requests the preferred size of the <see cref="ToolBar"/>.
        /// </summary>
        /// <param name="owner">the owner to calculate the size for</param>
        /// <param name="proposedSize">the size <paramref name="owner"/> has, not its preferred size.</param>
        /// <returns>the preferred size for <paramref name="owner"/> according to <paramref name="proposedSize"/></returns>
        public Size GetPreferredSize( IToolBar owner, Size proposedSize ) {
            if( owner == null )
                throw new ArgumentNullException( "owner" );

            // With no controls, EmptySize is returned and ControlsLayout is never called.
            if( owner.ToolBarControls.Count < 1 )
                return owner.EmptySize;

            Padding padding = owner.ContentPadding;
            proposedSize.Width -= padding.Horizontal;
            proposedSize.Height -= padding.Vertical;

            Size minimum = Size.Empty;
            // The first visible control's preferred size sets a minimum, so the proposal is always
            // big enough to hold at least one item. If no control is visible, the minimum is zero.
            foreach( IToolBarControl control in owner.ToolBarControls ) {
                if( control.Visible ) {
                    minimum = control.GetPreferredSize( owner.ButtonConstraints );
                    break;
                }
            }

            proposedSize = new Size( Math.Max( minimum.Width, proposedSize.Width ), Math.Max( minimum.Height, proposedSize.Height ) );


            // This is a trial run only: nothing is moved, and the padding is added back to the
            // measured size.
            Size result = ControlsLayout( owner, new Point( padding.Left, padding.Top ), proposedSize, false );
            return new Size( result.Width + padding.Horizontal, result.Height + padding.Vertical );
        }
    }
}
