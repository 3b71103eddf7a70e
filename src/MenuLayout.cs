/*
 * Stacks a menu's visible controls top to bottom with a one-pixel gap between them, stopping at
 * the first control that no longer fits the available height. Every placed control is stretched to
 * the width of the widest placed control. When perform is true, the controls after the cut are
 * flagged as overflown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DockingFrames
{
    /// <summary>Arranges the <see cref="ToolBar.ToolBarControlCollection"/> as menu.</summary>
    public class MenuLayout : ToolBarLayout
    {
        /// <summary>Default constructor.</summary>
        public MenuLayout()
        {
        }

        /// <summary>The instance of <see cref="MenuLayout"/>, cannot be <c>null</c>.</summary>
        public static readonly ToolBarLayout Instance = new MenuLayout();

        protected override Size ControlsLayout(IToolBar owner, Point location, Size size, bool perform)
        {
            ToolBar.ToolBarControlCollection controls = owner.ToolBarControls;

            Size[] preferredSizes = new Size[controls.Count];
            for (int i = 0; i < controls.Count; i++)
            {
                if( controls[i].Visible )
                    preferredSizes[i] = controls[i].GetPreferredSize(owner.ButtonConstraints);
            }

            Size actual = Size.Empty;
            int end = 0;
            // With heights 20, 20 and 20 and 45 available, the running height goes to 21, then 42.
            // The third control would need 62, so the loop stops with end at 2, and trimming the
            // last gap leaves 41. Because the loop breaks rather than skips, smaller controls
            // after the cut overflow too.
            for( ; end<controls.Count; end++ ){
                // Hidden controls are skipped and take no gap.
                if( !controls[end].Visible )
                    continue;
                
                // The gap is already in the running height.
                if( actual.Height + preferredSizes[end].Height > size.Height )
                    break;

                actual.Width = Math.Max( actual.Width, preferredSizes[end].Width );
                actual.Height += preferredSizes[end].Height+1;
            }
            // Removes the gap added after the last item; with nothing placed the height stays 0.
            if( actual.Height > 0 )
                actual.Height -= 1;

            if( perform ){
                Point loc = location;
                for( int i=0; i<end; i++ ){
                    if( controls[i].Visible ){
                        ((IToolBarControl)controls[i]).SetBounds( new Rectangle( loc, new Size( Math.Max( preferredSizes[i].Width, actual.Width ), preferredSizes[i].Height ) ) );
                        loc.Y += preferredSizes[i].Height+1;
                    }
                }
                for( int i=end; i<controls.Count; i++ )
                    ((IToolBarControl)controls[i]).SetOverflown( true );
            }

            return actual;
        }
    }
}
