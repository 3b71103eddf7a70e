/*
 * Arranges toolbar controls in groups of as many controls as the bar has lines. Each group takes
 * one step along the main axis, X for a horizontal bar and Y for a vertical one, and spreads its
 * members across the lines. A first pass sizes groups and lines, sets each control's main-axis
 * position, and stops at the first group that no longer fits, marking it and all later controls
 * overflown. A second pass sets the cross-axis positions from the line sizes. Without perform only
 * the measuring runs, and the same total size is returned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace DockingFrames {

    /// <summary>
    /// A layout that tries to put controls into columns or rows. The <see cref="IToolBar.Vertical"/> property
    /// contols whether this layout tries to create columns instead of rows.
    /// </summary>
    public class TableLayout : ToolBarLayout {
        /// <summary>
        /// Gets an instance of this layout. It is shared among all users.
        /// </summary>
        public static readonly ToolBarLayout Instance = new TableLayout();

        protected override Size ControlsLayout( IToolBar owner, Point location, Size size, bool perform ) {
            ToolBar.ToolBarControlCollection controls = owner.ToolBarControls;
            bool vertical = owner.Vertical;
            // A floating bar uses one line, and any Lines value below 1 is raised to 1.
            int lines = owner.IsFloating ? 1 : owner.Lines;

            Size[] prefsizes = new Size[controls.Count];
            for( int i = 0; i < controls.Count; i++ ) {
                if( controls[i].Visible ) {
                    prefsizes[i] = controls[i].GetPreferredSize( owner.ButtonConstraints );
                }
            }

            if( lines < 1 )
                lines = 1;

            int resultsize = 0;
            int[] linesizes = new int[lines];
            // Each line starts at the default control width as its minimum thickness.
            for( int i = 0; i < lines; i++ )
                linesizes[i] = ToolBarControl.DEFAULTSIZE.Width;

            int move;
            if( vertical ) {
                move = location.Y;
            } else {
                move = location.X;
            }

            int index = 0;
            int step = 1;
            bool overflown = false;
            while( index < controls.Count ) {
                int orthoresult = 0;
                for( int i = 0; i < lines && i + index < controls.Count; i++ ) {
                    IToolBarControl ctl = controls[i + index];
                    if( ctl.Visible ) {
                        // A stretching span control never shares a group. Met after the first
                        // slot, it ends the group with step left at i, so it starts the next
                        // group. Met in the first slot, the break after it leaves step at 1.
                        if( ctl is IToolBarSpanControl && ((IToolBarSpanControl)ctl).Stretch && i > 0 )
                            break;

                        if( perform ) {
                            ctl.SetOverflown( false );
                        }

                        if( vertical ) {
                            linesizes[i] = Math.Max( linesizes[i], prefsizes[i + index].Width );
                            orthoresult = Math.Max( orthoresult, prefsizes[i + index].Height );

                            // When the group would pass the available length, layout stops. This
                            // whole group, including members already measured, then falls to the
                            // overflow marking.
                            if( resultsize + orthoresult > size.Height ) {
                                overflown = true;
                                break;
                            }
                        } else {
                            linesizes[i] = Math.Max( linesizes[i], prefsizes[i + index].Height );
                            orthoresult = Math.Max( orthoresult, prefsizes[i + index].Width );

                            if( resultsize + orthoresult > size.Width ) {
                                overflown = true;
                                break;
                            }
                        }

                        if( ctl is IToolBarSpanControl && ((IToolBarSpanControl)ctl).Stretch )
                            break;
                    }

                    // Hidden controls still count toward step, so they take a slot in the group.
                    step = i + 1;
                }

                if( overflown )
                    break;

                if( perform ) {
                    for( int i = 0; i < step && i + index < controls.Count; i++ ) {
                        IToolBarControl ctl = controls[i + index];
                        if( ctl.Visible ) {
                            // Each control is centred within its group's width along the main
                            // axis.
                            Rectangle bounds = new Rectangle( Point.Empty, prefsizes[i + index] );
                            if( vertical )
                                bounds.Y = move + (orthoresult - bounds.Height) / 2;
                            else
                                bounds.X = move + (orthoresult - bounds.Width) / 2;

                            ctl.SetBounds( bounds );
                        }
                    }
                }

                move += orthoresult;
                resultsize += orthoresult;

                index += step;
                step = 1;
            }

            if( perform ) {
                for( int i = index; i < controls.Count; i++ ) {
                    IToolBarControl control = controls[i];
                    control.SetOverflown( true );
                }
            }

            // A docked bar adds 2 to each line plus 1 in total as spacing.
            int linestotal = 0;
            if( !owner.IsFloating ) {
                for( int i = 0; i < linesizes.Length; i++ )
                    linesizes[i] += 2;

                linestotal++;
            }
            for( int i = 0; i < linesizes.Length; i++ ) {
                linestotal += linesizes[i];
            }

            if( perform ) {
                int curline = 0;

                // Lines are centred across the bar. With two lines sized 22 and 24 on a docked
                // horizontal bar, linestotal is 24 + 26 + 1 = 51, and a height of 61 gives start =
                // location.Y + 5.
                int start = vertical ? location.X + (size.Width - linestotal) / 2 : location.Y + (size.Height - linestotal) / 2;
                move = start;
                for( int i = 0; i < index && i < controls.Count; i++ ) {
                    IToolBarControl control = controls[i];
                    if( control.Visible ) {
                        // The main-axis position is read back from the bounds set in the first
                        // pass, so that pass has to run first.
                        Rectangle bounds = new Rectangle( control.Bounds.Location, prefsizes[i] );

                        if( control is IToolBarSpanControl && ((IToolBarSpanControl)control).Stretch ) {
                            if( vertical ) {
                                bounds.X = start;
                                // A stretching control spans all lines, less 2, and the next
                                // control starts again at the first line.
                                bounds.Width = linestotal - 2;
                            } else {
                                bounds.Y = start;
                                bounds.Height = linestotal - 2;
                            }

                            control.SetBounds( bounds );

                            curline = 0;
                            move = start;
                        } else {
                            if( vertical )
                                bounds.X = move + (linesizes[curline] - bounds.Width) / 2;
                            else
                                bounds.Y = move + (linesizes[curline] - bounds.Height) / 2;

                            control.SetBounds( bounds );

                            move += linesizes[curline];

                            curline++;
                            if( curline >= lines ) {
                                curline = 0;
                                move = start;
                            }
                        }
                    } else {
                        // A hidden control holds its line slot, as it does in the first pass.
                        move += linesizes[curline];
                        if( ++curline >= lines ) {
                            curline = 0;
                            move = start;
                        }
                    }
                }
            }

            // Returns the used length along the main axis and the total line thickness across it.
            if( vertical )
                return new Size( linestotal, resultsize );
            else
                return new Size( resultsize, linestotal );
        }
    }
}
