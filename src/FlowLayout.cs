/*
 * Packs a toolbar's controls into wrapping lines: rows filled left to right on a horizontal bar,
 * columns filled top to bottom on a vertical one. ControlsLayout measures each visible control
 * against the owner's button constraints and fills lines until the space runs out. Only when
 * perform is true does it also set bounds and overflow flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DockingFrames
{
    /// <summary>Arranges the <see cref="ToolBar.ToolBarControlCollection"/> in a horizontal or vertical flow.</summary>
    public class FlowLayout : ToolBarLayout
    {
        public FlowLayout()
        {
        }

        /// <summary>The instance of the <see cref="FlowLayout"/>, cannot be <c>null</c>.</summary>
        public static readonly ToolBarLayout Instance = new FlowLayout();

        /// <summary>
        /// For a horizontal bar 100 wide holding controls 40, 40 and 40 wide, the first row takes
        /// two (80) and the third opens a second row; the result is 80 wide, the longest row, and
        /// as tall as both rows' heights summed.
        /// </summary>
        protected override Size ControlsLayout(IToolBar owner, Point location, Size size, bool perform)
        {
            ToolBar.ToolBarControlCollection controls = owner.ToolBarControls;
            bool vertical = owner.Vertical;

            Size[] preferredSizes = new Size[controls.Count];
            for (int i = 0; i < controls.Count; i++)
            {
                // Hidden controls keep a zero size, so they add nothing to a line.
                if( controls[i].Visible )
                    preferredSizes[i] = controls[i].GetPreferredSize(owner.ButtonConstraints);
            }

            Point loc = location;
            Size actual = Size.Empty;

            int stop = 0;

            while (stop < controls.Count)
            {
                // This is checked before each new line, so the line that first pushes the extent
                // past the limit is still placed; only the controls after it overflow.
                if (vertical && actual.Width > size.Width
                    || !vertical && actual.Height > size.Height)
                    break;

                int max = 0;
                int total = 0;

                int start = stop;
                for (stop = start; stop < controls.Count; stop++)
                {
                    if (vertical)
                    {
                        total += preferredSizes[stop].Height;
                        // The stop > start test keeps the first control of every line even when it
                        // alone exceeds the limit, so each pass advances.
                        if (stop > start && total > size.Height)
                            break;

                        max = Math.Max(max, preferredSizes[stop].Width);
                        actual.Height = Math.Max(actual.Height, total);
                    }
                    else
                    {
                        total += preferredSizes[stop].Width;
                        if (stop > start && total > size.Width)
                            break;

                        max = Math.Max(max, preferredSizes[stop].Height);
                        actual.Width = Math.Max(actual.Width, total);
                    }
                }

                if (perform)
                {
                    for (int i = start; i < stop; i++)
                    {
                        // Hidden controls in a placed line are neither moved nor flagged.
                        if (controls[i].Visible)
                        {
                            ((IToolBarControl)controls[i]).SetOverflown(false);
                            ((IToolBarControl)controls[i]).SetBounds(new Rectangle(loc, preferredSizes[i]));
                            if (vertical)
                                loc.Y += preferredSizes[i].Height;
                            else
                                loc.X += preferredSizes[i].Width;
                        }
                    }
                }

                if (vertical)
                {
                    actual.Width += max;
                    loc.Y = location.Y;
                    loc.X += max;
                }
                else
                {
                    actual.Height += max;
                    loc.X = location.X;
                    loc.Y += max;
                }
            }

            if (perform)
            {
                for( int i= stop; i<controls.Count; i++ )
                    ((IToolBarControl)controls[i]).SetOverflown( true );
            }

            return actual;
        }
    }
}
