/*
 * Turns the toolbar into a menu-style bar. It hides the extension button, draws no background of
 * its own, and lays its controls out in a flow. Buttons are held to 18 pixels across, and when
 * docked in a DockingArea the bar stretches to the full length it is offered.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;

namespace DockingFrames {
    /// <summary>
	/// Bar showing a set of <code>ToolBarControl</code>, looks mostly like an ordinary
    /// <code>MenuStrip</code>.
	/// </summary>
	public class MenuBar : ToolBar {
        public MenuBar() {
            ExtensionButtonVisible = false;
        }

        /// <summary>
        /// Left empty, so no background is drawn and the transparent BackColor set by the base
        /// constructor lets whatever lies behind the bar show through.
        /// </summary>
        protected override void OnCorePaintBackground( PaintEventArgs pevent ) {
            // nothing
        }

        public override Size EmptySize {
            get {
                if (Vertical)
                    return new Size( 20, 60 );
                else
                    return new Size( 60, 20 );
            }
        }

        /// <summary>
        /// Int16.MaxValue leaves controls unlimited along the bar, while the side across it is held
        /// to 18 pixels.
        /// </summary>
        public override Size ButtonConstraints {
            get {
                if (Vertical)
                    return new Size( 18, Int16.MaxValue );
                else
                    return new Size( Int16.MaxValue, 18 );
            }
        }

        /// <summary>
        /// The extra Refresh repaints right after the base relayout, but only once the bar has a
        /// parent.
        /// </summary>
        public override void AdjustLayout() {
            base.AdjustLayout();
            if (Parent != null)
                Refresh();
        }

        /// <summary>
        /// The axis across the bar is opened to Int16.MaxValue before the base measures. For
        /// example, a horizontal bar offered 500x30 is measured with height 32767; if the base
        /// returns 200x24 and the bar is docked, the width becomes Math.Max(500, 200), giving
        /// 500x24.
        /// </summary>
        public override Size GetPreferredSize( Size proposedSize ) {
            if (Vertical)
                proposedSize.Width = Int16.MaxValue;
            else
                proposedSize.Height = Int16.MaxValue;

            Size size = base.GetPreferredSize( proposedSize );
            // Only when docked in a DockingArea is the length stretched, so a floating menu bar
            // keeps just the length its controls need.
            if (!IsFloating && Parent is DockingArea) {
                if (Vertical)
                    size.Height = Math.Max( proposedSize.Height, size.Height );
                else
                    size.Width = Math.Max( proposedSize.Width, size.Width );
            }
            return size;
        }

        protected override ToolBarLayout ToolBarLayout {
            get {
                return FlowLayout.Instance;
            }
        }

        /// <summary>
        /// Docked bars get 2 extra pixels on both sides across the bar, added to whatever the base
        /// padding already reserves for the grip.
        /// </summary>
        public override Padding ContentPadding {
            get {
                Padding result = base.ContentPadding;
                if (!IsFloating) {
                    if (Vertical) {
                        result.Left += 2;
                        result.Right += 2;
                    }
                    else {
                        result.Top += 2;
                        result.Bottom += 2;
                    }
                }

                return result;
            }
        }

        public override bool OwnLine {
            get {
                return true;
            }
        }

        public override Placement ControlPlacement {
            get {
                return Placement.MenuBar;
            }
        }
    }
}
