using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace DockingFrames {
    /// <summary>
    /// Label component that underlines it's text.
    /// This can be used as header separator label.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
	public class SeparatorLabel:Control {
        /// <summary>
        /// Starts at the DefaultValue of TextAlignment.
        /// </summary>
        private ContentAlignment _align = ContentAlignment.MiddleLeft;

        /// <summary>
        /// Create a SeparatorLabel instance
        /// </summary>
        public SeparatorLabel() {
            SetStyle(ControlStyles.UserPaint | 
                     ControlStyles.ResizeRedraw | 
                     ControlStyles.SupportsTransparentBackColor|
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);
            BackColor = Color.Transparent;
            // The same font as the DefaultValue on Font.
            Font = new Font("MS Sans Serif", 8.25f, FontStyle.Bold);
        }

        private StringFormat GetStringFormat() {
            StringFormat fmt = new StringFormat();
            fmt.Trimming = StringTrimming.EllipsisCharacter;
            int align = (int)_align;

            // The low nibble of ContentAlignment holds the top row, the next the middle row, the
            // next the bottom row.
            int row = (align & 0x0F) != 0 ? 0 : ((align & 0xF0) != 0 ? 1 : 2);

            // Shifting by row*4+1 maps the left, center and right bits of the row (1, 2, 4) to 0,
            // 1 and 2, the values of StringAlignment Near, Center and Far.
            fmt.Alignment = (StringAlignment)(align >> (row * 4 + 1));
            fmt.LineAlignment = (StringAlignment)row;

            return fmt;
        }

        private RectangleF GetStringBounds(Graphics gr, StringFormat fmt) {
			// The text is wrapped in bar characters so that leading and trailing spaces are
			// measured too; a null Text is measured as a single space.
			string s = "|" + (Text == null ? " " : Text) + "|";

			using (StringFormat trimfmt = new StringFormat(fmt)) {
				trimfmt.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, s.Length)});
				// The layout box is inset by one pixel on each side, so the measured bounds sit
				// inside the control's border.
				return gr.MeasureCharacterRanges(s, Font, Rectangle.Inflate(ClientRectangle, -1, -1), trimfmt)[0].GetBounds(gr);
			}
		}

        /// <summary>
        /// Paints this label
        /// </summary>
        /// <param name="e">PaintEventArgs that contains the painting graphics to draw on</param>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            using (StringFormat fmt = GetStringFormat()) {
				using (SolidBrush br = new SolidBrush(ForeColor)) {
					e.Graphics.DrawString(Text, Font, br, ClientRectangle, fmt);
				}

				RectangleF textbounds = GetStringBounds(e.Graphics, fmt);

				float ypos;
				switch (fmt.LineAlignment) {
					case StringAlignment.Far:
						ypos = textbounds.Y;
						e.Graphics.DrawLine(SystemPens.ControlDark, 0, ypos, Width, ypos);
						break;
					case StringAlignment.Center:
						// With centered rows the line runs through the middle of the text and
						// stops one pixel short of either side, leaving the text itself clear.
						ypos = textbounds.Y + textbounds.Height / 2;
						
						// Left-aligned text gets no segment on its left and right-aligned text
						// none on its right, since there is no room there.
						if(fmt.Alignment != StringAlignment.Near)
							e.Graphics.DrawLine(SystemPens.ControlDark, 0, ypos, textbounds.X - 1, ypos);

						if(fmt.Alignment != StringAlignment.Far)
							e.Graphics.DrawLine(SystemPens.ControlDark, Width, ypos, textbounds.Right + 1, ypos);
						
						break;
					default:
						ypos = textbounds.Bottom;
						e.Graphics.DrawLine(SystemPens.ControlDark, 0, ypos, Width, ypos);
						break;
				}
			}
        }

        /// <summary>
        /// Refresh the control
        /// </summary>
        /// <param name="e">Event parameters</param>
        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            Refresh();
        }

        /// <summary>
        /// Get or set the ContentAlignment
        /// </summary>
        [DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public ContentAlignment TextAlignment {
            get {
                return _align;
            }
            set {
                if (value == _align)
                    return;
                _align = value;
                Refresh();
            }
        }

        /// <summary>
        /// Get or set the backgound color
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor {
            get {
                return base.BackColor;
            }
            set {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Get or set the font
        /// </summary>
        [DefaultValue(typeof(Font), "MS Sans Serif, 8.25pt, Bold")]
        public override Font Font {
            get {
                return base.Font;
            }
            set {
                base.Font = value;
            }
        }
    }
}
