/*
 * Paints each part of the docking-frame UI for the base renderer: captions and their buttons,
 * frame borders, docking areas, toolbars, grips, buttons, drop-downs, menus and user frames, all
 * in colors read from the color table given at construction. The base class calls one override per
 * element, passing bounds and state, and each override draws straight onto the supplied Graphics.
 * The two private CreateLinearBrush overloads hold the shared gradient logic: one builds a
 * three-stop gradient from a color pair, and the other maps a ButtonState to a color pair. The
 * state overload returns null for states it has no colors for, and callers then skip drawing.
 * Several overrides change SmoothingMode or PixelOffsetMode on the Graphics and do not restore
 * them, so later painting starts from whatever modes the previous call left.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DockingFrames
{
    /// <summary>
    /// Renderer with style "Office2003"
    /// </summary>
    public class Office2003Renderer : FrameRenderer
    {
        /// <summary>
        /// Table containing all the colors needed to draw this style
        /// </summary>
        private Office2003ColorTable _table;

        #region Compatibility
        /// <summary>
        /// Every text operation here uses this 8.25-point font: measuring, drawing, and a bold copy
        /// for caption text. Sizes from OnMeasureText therefore match what OnDrawText paints.
        /// </summary>
        private Font _font = new Font("Tahoma", 8.25F);
        #endregion

        /// <summary>
        /// Creates a new Office2003Renderer
        /// </summary>
        /// <param name="table">The table containing all the colors for painting</param>
        public Office2003Renderer(Office2003ColorTable table)
        {
            // Rejecting a null table here means every painting method can read _table without
            // checking it.
            if (table == null)
                throw new ArgumentNullException("table");

            _table = table;
        }

        /// <summary>
        /// Creates the brush to use it for background painting of cells etc..
        /// </summary>
        /// <param name="rct">The bounds of the cell</param>
        /// <param name="vertical">vertical orientation of the element</param>
        /// <param name="state">state of the element</param>
        /// <returns>The brush for painting</returns>
        private LinearGradientBrush CreateLinearBrush(Rectangle rct, bool vertical, ButtonState state)
        {
            // Only four states have colors: Checked gives hovered, Pushed gives pushed,
            // Checked|Pushed gives selected, and Flat gives the toolbar A-to-C pair. Normal,
            // Inactive and any other combination return null, so callers such as OnDrawButton must
            // check for null and draw nothing.
            if (state == ButtonState.Checked)
                return CreateLinearBrush(rct, vertical, _table.ButtonBackgroundHoveredA, _table.ButtonBackgroundHoveredB);
            else if (state == ButtonState.Pushed)
                return CreateLinearBrush(rct, vertical, _table.ButtonBackgroundPushedA, _table.ButtonBackgroundPushedB);
            else if (state == (ButtonState.Checked | ButtonState.Pushed))
                return CreateLinearBrush(rct, vertical, _table.ButtonBackgroundSelectedA, _table.ButtonBackgroundSelectedB);
            else if (state == ButtonState.Flat)
                return CreateLinearBrush(rct, vertical, _table.ToolBarBackgroundA, _table.ToolBarBackgroundC);
            else
                return null;
        }

        /// <summary>
        /// Creates a new brush with prepared gradiant.
        /// </summary>
        /// <param name="rct">The bounds of the brush</param>
        /// <param name="vertical">The gradiant goes from the top to the bottom (false) or from the left to the right (true)</param>
        /// <param name="a">starting color</param>
        /// <param name="b">ending color</param>
        /// <returns>the new brush</returns>
        private LinearGradientBrush CreateLinearBrush(Rectangle rct, bool vertical, Color a, Color b)
        {
            // The gradient runs from the rectangle's top-left corner either across its width
            // (vertical true) or down its height. For example, a 20-pixel-high rectangle at (5,10)
            // with vertical false gets an end point of (5,30).
            Point end = rct.Location;

            // Math.Max(1, ...) keeps the end point at least one pixel from the start, even for an
            // empty rectangle, so the brush always has two distinct points.
            if (vertical)
                end.X += Math.Max(1, rct.Width);
            else
                end.Y += Math.Max(1, rct.Height);

            LinearGradientBrush brush = new LinearGradientBrush(rct.Location, end, a, b);

            // Halfway along, the color is only 25% of the way from a to b, so the first half stays
            // close to the start color and most of the change happens in the second half.
            Blend blend = new Blend(3);
            blend.Positions = new float[] { 0.0F, 0.5F, 1.0F };
            blend.Factors = new float[] { 0.0F, 0.25F, 1.0F };

            brush.Blend = blend;

            return brush;
        }

        /// <summary>
        /// Only Checked (hover) and Pushed get a background, a solid fill and a one-pixel border.
        /// Every other state leaves the caption background showing.
        /// </summary>
        protected override void OnDrawCaptionButtonBackground(PaintEventArgs e, Rectangle rct, ButtonState state, bool lightcaption)
        {
            if (state == ButtonState.Checked || state == ButtonState.Pushed)
            {
                using (SolidBrush brush = new SolidBrush(state == ButtonState.Pushed ? _table.CaptionButtonBackGroundPushed : _table.CaptionButtonBackground))
                    e.Graphics.FillRectangle(brush, rct);

                // The width and height are reduced by one because DrawRectangle outlines one pixel
                // past the given size. Without that, the right and bottom edges would fall outside
                // rct.
                using (Pen pen = new Pen(_table.ControlBorder))
                    e.Graphics.DrawRectangle(pen, rct.X, rct.Y, rct.Width - 1, rct.Height - 1);
            }
        }

        protected override void OnDrawCaptionButtonGlyph(PaintEventArgs e, Rectangle rct, ButtonState state, CaptionButtonType type, bool lightcaption)
        {
            // The light stroke is used only for a Normal button on a dark caption. Any hovered or
            // pushed button, and any button on a light caption, uses the dark stroke, which
            // contrasts with the filled background from OnDrawCaptionButtonBackground.
            using (Pen pen = new Pen(state == ButtonState.Normal && !lightcaption ? _table.CaptionStrokeLight : _table.CaptionStrokeDark))
            {
                switch (type)
                {
                    case CaptionButtonType.Close:
                        // Each diagonal of the X is drawn twice, one pixel apart, to make a
                        // two-pixel-wide cross. It spans from offset (4,6) to (11,12) inside the
                        // button.
                        e.Graphics.DrawLine(pen, rct.X + 4, rct.Y + 6, rct.X + 10, rct.Y + 12);
                        e.Graphics.DrawLine(pen, rct.X + 5, rct.Y + 6, rct.X + 11, rct.Y + 12);
                        e.Graphics.DrawLine(pen, rct.X + 10, rct.Y + 6, rct.X + 4, rct.Y + 12);
                        e.Graphics.DrawLine(pen, rct.X + 11, rct.Y + 6, rct.X + 5, rct.Y + 12);
                        break;

                    case CaptionButtonType.ContextMenu:
                        // A downward-pointing filled triangle, nine pixels wide at its top edge,
                        // painted with the pen's brush so it matches the close glyph's color.
                        // Button types not listed in the switch get no glyph.
                        e.Graphics.FillPolygon(pen.Brush, new Point[]{
                            new Point(rct.X + 4, rct.Y + 6),
                            new Point(rct.X + 13, rct.Y + 6),
                            new Point(rct.X + 8, rct.Y + 11)
                        });


                        break;
                }


            }
        }

        protected override void OnPaintDockingAreaBackground(PaintEventArgs e, Rectangle thisrct, Rectangle frmrct)
        {
            // The gradient spans the form rectangle's horizontal extent, shifted into this
            // control's own coordinates. Separate docking areas therefore show slices of one
            // continuous gradient. Example: frmrct X=0, Right=800 and thisrct.X=600 put the
            // gradient from -600 to 200, so this area shows its last quarter.
            using (LinearGradientBrush back = new LinearGradientBrush(new Point(frmrct.X - thisrct.X, 0), new Point(frmrct.Right - thisrct.X, 0),
                _table.DockingAreaBackgroundA, _table.DockingAreaBackGroundB))
            {
                // Filling from (0,0) at the control's own size means the method paints in client
                // coordinates, whatever thisrct's location is.
                e.Graphics.FillRectangle(back, 0, 0, thisrct.Width, thisrct.Height);
            }
        }

        protected override void OnPaintFrameBorder(PaintEventArgs e, Rectangle rct, int thickness)
        {
            using (SolidBrush brush = new SolidBrush(_table.FrameBorderBackground))
            {
                // Bands of FrameBorderBackground are filled only when the border is thicker than
                // one pixel. The top and bottom bands span the full width, and the side bands fill
                // the height between them.
                if (thickness > 1)
                {
                    e.Graphics.FillRectangles(brush, new Rectangle[]{
                        new Rectangle(rct.X, rct.Y, rct.Width, thickness),
                        new Rectangle(rct.X, rct.Bottom-thickness, rct.Width, thickness),
                        new Rectangle(rct.X, rct.Y+thickness, thickness, rct.Height-thickness*2),
                        new Rectangle(rct.Right-thickness, rct.Y+thickness, thickness, rct.Height-thickness*2)});
                }

                // A one-pixel FrameBorder outline then covers the innermost row or column of each
                // band. The lines stop short of each other, so the four inner corner pixels stay
                // uncovered. Example: thickness 4 on (0,0,100,50) puts lines at x=3, x=96, y=3 and
                // y=46, with horizontal lines spanning x=4..95.
                brush.Color = _table.FrameBorder;
                e.Graphics.FillRectangles(brush, new Rectangle[]{
                        new Rectangle(rct.Right-thickness, rct.Y+thickness, 1, rct.Height-thickness*2),
                        new Rectangle(rct.X+thickness-1, rct.Y+thickness, 1, rct.Height-thickness*2),
                        new Rectangle(rct.X+thickness, rct.Y+thickness-1, rct.Width-thickness*2, 1),
                        new Rectangle(rct.X+thickness, rct.Bottom-thickness, rct.Width-thickness*2, 1)
                    });
            }
        }

        protected override void OnDrawCaptionBackground(PaintEventArgs e, Rectangle rct)
        {
            // The caption is a solid fill in the table's CaptionFontTitle color.
            using (SolidBrush brush = new SolidBrush(_table.CaptionFontTitle))
                e.Graphics.FillRectangle(brush, rct);
        }

        protected override void OnDrawCaptionText(PaintEventArgs e, Rectangle rct, string text, bool lightcaption)
        {
            // Null or empty text draws nothing, which avoids creating the brush, format and bold
            // font.
            if (text == null || text == "")
                return;

            // The text color follows the same light/dark rule as the caption glyphs, so text and
            // buttons stay readable on either caption shade.
            using (SolidBrush brush = new SolidBrush(lightcaption ? _table.CaptionStrokeDark : _table.CaptionStrokeLight))
            {
                // NoWrap keeps the title on one line, and FitBlackBox lets glyphs overhang the
                // layout rectangle instead of being clipped. The text is centered vertically and
                // left-aligned by default.
                using (StringFormat format = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap))
                {
                    format.LineAlignment = StringAlignment.Center;

                    // A bold copy of the shared font is created and disposed on each call, so
                    // _font itself is never changed.
                    using (Font font = new Font(_font, FontStyle.Bold))
                        e.Graphics.DrawString(text, font, brush, rct, format);
                }
            }
        }

        protected override void OnDrawToolBarBackground(PaintEventArgs e, Rectangle rct, bool shaped, bool vertical)
        {
            // The brush is built from the full rectangle before the shaped branch narrows it, so
            // the gradient always covers the original width.
            using (LinearGradientBrush brush = CreateLinearBrush(rct, vertical, _table.ToolBarBackgroundA, _table.ToolBarBackgroundB))
            {
                // The shaped outline cuts the top corners by one pixel and the bottom corners by
                // two. Anti-aliasing and HighQuality pixel offset smooth the slanted edges.
                if (shaped)
                {
                    rct.Width -= 1;

                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    e.Graphics.FillPolygon(brush, new Point[]{
                        new Point(rct.X, rct.Y+1),
                        new Point(rct.X+1, rct.Y),
                        new Point(rct.Right-1, rct.Y),
                        new Point(rct.Right, rct.Y+1),
                        new Point(rct.Right, rct.Bottom-2),
                        new Point(rct.Right-2, rct.Bottom),
                        new Point(rct.X+2, rct.Bottom),
                        new Point(rct.X, rct.Bottom-2)
                    });

                    // Pixel offset goes back to None before the border line so that line lands on
                    // whole pixels. SmoothingMode stays AntiAlias for whatever is painted next.
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.None;

                    using (Pen border = new Pen(_table.SeparatorB))
                    {
                        // The separator line marks the toolbar's trailing edge: the right edge
                        // when vertical, otherwise the bottom row. Math.Max keeps the horizontal
                        // line's end from falling left of its start on a toolbar narrower than
                        // four pixels.
                        if (vertical)
                            e.Graphics.DrawLine(border, rct.Right, rct.Y + 2, rct.Right, rct.Bottom - 2);
                        else
                            e.Graphics.DrawLine(border, rct.X + 2, rct.Bottom - 1, Math.Max(rct.X + 2, rct.Right - 2), rct.Bottom - 1);
                    }
                }
                else
                {
                    e.Graphics.FillRectangle(brush, rct);
                }
            }
        }

        protected override void OnDrawGrip(PaintEventArgs e, Rectangle rct, bool vertical)
        {
            using (SolidBrush brush = new SolidBrush(_table.SeparatorA))
            {
                if (vertical)
                {
                    // Dots sit every 4 pixels, starting 4 pixels in and stopping 5 before the far
                    // edge; the darker dot is painted one pixel up and left of the lighter one and
                    // partly covers it, giving a raised look.
                    for (int i = rct.X + 4; i < rct.Right - 5; i += 4)
                    {
                        brush.Color = _table.SeparatorA;
                        e.Graphics.FillRectangle(brush, i + 1, rct.Y + 4, 2, 2);
                        brush.Color = _table.SeparatorB;
                        e.Graphics.FillRectangle(brush, i + 0, rct.Y + 3, 2, 2);
                    }
                }
                else
                {
                    // Mirrors the vertical branch, stepping the dots down the grip. Example:
                    // rct.Y=0, Height=25 stops at Bottom-5=20, so dots start at y=4, 8, 12 and 16.
                    for (int i = rct.Y + 4; i < rct.Bottom - 5; i += 4)
                    {
                        brush.Color = _table.SeparatorA;
                        e.Graphics.FillRectangle(brush, rct.X + 4, i + 1, 2, 2);
                        brush.Color = _table.SeparatorB;
                        e.Graphics.FillRectangle(brush, rct.X + 3, i + 0, 2, 2);
                    }
                }
            }
        }

        protected override void OnDrawButton(PaintEventArgs e, Rectangle rct, ButtonState state, bool vertical)
        {
            // A state without colors (such as Normal) returns null, and the button is then left
            // completely unpainted, border included.
            LinearGradientBrush brush = CreateLinearBrush(rct, vertical, state);
            if (brush == null) return;

            e.Graphics.FillRectangle(brush, rct);
            // The brush is disposed by hand rather than in a using block because it may be null.
            brush.Dispose();

            e.Graphics.PixelOffsetMode = PixelOffsetMode.None;
            // Shrinking by one pixel keeps DrawRectangle's outline inside the button, since the
            // pen draws one pixel past the given size.
            rct.Width -= 1;
            rct.Height -= 1;

            using (Pen pen = new Pen(_table.ControlBorder))
                e.Graphics.DrawRectangle(pen, rct);
        }

        protected override void OnDrawMenuBarButton(PaintEventArgs e, Rectangle bounds, ButtonState state, bool vertical)
        {
            // The Flat state gets its own drop-down colors and border here. All other states go to
            // OnDrawButton, which would paint Flat in toolbar colors.
            if (state == ButtonState.Flat)
            {
                using (LinearGradientBrush back = CreateLinearBrush(bounds, vertical, _table.DropDownBackgroundA, _table.DropDownBackgroundB))
                    e.Graphics.FillRectangle(back, bounds);

                using (Pen pen = new Pen(_table.ControlBorder))
                    e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
            else
            {
                OnDrawButton(e, bounds, state, vertical);
            }
        }

        protected override Size OnMeasureText(Graphics gr, string text, Size maxsize, StringAlignment alignment, bool vertical)
        {
            // The flags and alignment repeat those in OnDrawText, so the measured size matches the
            // drawn text. HotkeyPrefix.Show means an ampersand underlines the next character and
            // is not measured as a character itself.
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = alignment;
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                if (vertical)
                    format.FormatFlags |= StringFormatFlags.DirectionVertical;

                // Size.Ceiling rounds each dimension up to whole pixels; for example, 37.2 by 13.1
                // becomes 38 by 14.
                return Size.Ceiling(gr.MeasureString(text, _font, maxsize, format));
            }
        }

        protected override void OnDrawText(PaintEventArgs e, string text, Rectangle bounds, StringAlignment alignment, bool vertical, bool enabled)
        {
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = alignment;
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                if (vertical)
                    format.FormatFlags |= StringFormatFlags.DirectionVertical;

                // Disabled text gets an embossed look: a white copy shifted one pixel right and
                // down, then dim gray at the true position on top of it.
                if (enabled)
                {
                    e.Graphics.DrawString(text, _font, Brushes.Black, bounds, format);
                }
                else
                {
                    bounds.Offset(1, 1);
                    e.Graphics.DrawString(text, _font, Brushes.White, bounds, format);
                    // This shifts the bounds back so the gray text sits where enabled text would.
                    bounds.Offset(-1, -1);
                    e.Graphics.DrawString(text, _font, Brushes.DimGray, bounds, format);
                }
            }
        }

        protected override void OnDrawSeparator(PaintEventArgs e, Rectangle bounds, bool vertical)
        {
            using (Pen pen = new Pen(_table.SeparatorB))
            {
                // On a vertical toolbar the separator runs horizontally across it, and on a
                // horizontal toolbar it runs vertically. Each separator is two lines, SeparatorB
                // and then SeparatorA, one pixel apart.
                if (vertical)
                {
                    // The line sits one pixel above center so the pair straddles the middle.
                    // Example: Height 6 gives lines at Y+2 and Y+3. The second line is also
                    // shifted one pixel toward the far end.
                    int y = bounds.Y + bounds.Height / 2 - 1;
                    e.Graphics.DrawLine(pen, bounds.X + 4, y, bounds.Right - 4, y);
                    pen.Color = _table.SeparatorA;
                    e.Graphics.DrawLine(pen, bounds.X + 5, y + 1, bounds.Right - 3, y + 1);
                }
                else
                {
                    int x = bounds.X + bounds.Width / 2 - 1;
                    e.Graphics.DrawLine(pen, x, bounds.Y + 4, x, bounds.Bottom - 4);
                    pen.Color = _table.SeparatorA;
                    e.Graphics.DrawLine(pen, x + 1, bounds.Y + 5, x + 1, bounds.Bottom - 3);
                }
            }
        }

        protected override void OnDrawDropDownButton(PaintEventArgs e, Rectangle bounds, bool vertical, bool split, ButtonState statebtn, ButtonState statedrop)
        {
            // If statedrop has the Flat bit set, the whole button is drawn as a single drop-down
            // tab, and only the arrow is added on top.
            if ((statedrop & ButtonState.Flat) != 0)
            {
                DrawTab(e, bounds);
            }
            else
            {
                // The rightmost 12 pixels belong to the drop arrow, and the rest takes statebtn's
                // colors. If statebtn has no colors, neither part nor the border is painted, and
                // only the arrow appears.
                Rectangle first = new Rectangle(bounds.X, bounds.Y, bounds.Width - 12, bounds.Height);
                LinearGradientBrush brush = CreateLinearBrush(bounds, vertical, statebtn);

                if (brush != null)
                {
                    e.Graphics.FillRectangle(brush, first);
                    brush.Dispose();

                    first.Width = 12;
                    first.X = bounds.Right - 12;

                    // Whenever the main part is painted, the drop part uses the Checked (hovered)
                    // colors, whatever statedrop holds. Both brushes are built from the full
                    // bounds, so their gradients line up across the two parts.
                    brush = CreateLinearBrush(bounds, vertical, ButtonState.Checked);

                    if (brush != null)
                    {
                        e.Graphics.FillRectangle(brush, first);
                        brush.Dispose();
                    }

                    using (Pen pen = new Pen(_table.ControlBorder))
                    {
                        e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                        // The divider line between the two parts is drawn only when split is
                        // false.
                        if (!split)
                            e.Graphics.DrawLine(pen, bounds.Right - 12, bounds.Y, bounds.Right - 12, bounds.Bottom);
                    }
                }
            }

            // The arrow is always painted, in dim gray only when statedrop is exactly Inactive and
            // black otherwise. It sits at a fixed offset from the top (rows Y+10 to Y+13), not
            // centered vertically.
            e.Graphics.FillPolygon(statedrop != ButtonState.Inactive ? Brushes.Black : Brushes.DimGray, new PointF[]{
                        new Point(bounds.Right - 9, bounds.Y + 10), new Point(bounds.Right - 4, bounds.Y + 10),
                        new Point(bounds.Right - 7, bounds.Y + 13)});
        }

        private void DrawTab(PaintEventArgs e, Rectangle bounds)
        {
            // The tab's gradient always runs top to bottom, whatever the toolbar's orientation.
            using (LinearGradientBrush brush = CreateLinearBrush(bounds, false, _table.DropDownBackgroundA, _table.DropDownBackgroundB))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }

            using (Pen pen = new Pen(_table.ControlBorder))
            {
                e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
        }

        protected override void OnDrawExtensionButton(PaintEventArgs e, Rectangle bounds, ButtonState state, bool vertical)
        {
            LinearGradientBrush brush = null;

            // A Normal extension button uses its own color pair. Other states use the shared state
            // colors, and a state without colors draws neither the shape nor the arrow.
            if (state == ButtonState.Normal)
                brush = CreateLinearBrush(bounds, vertical, _table.ExtensionButtonBackgroundA, _table.ExtensionButtonBackgroundB);
            else
            {
                brush = CreateLinearBrush(bounds, vertical, state);
                if (brush == null) return;
            }

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            if (vertical)
            {
                // Vertical shape: the top edge dips two pixels between points at the two top
                // corners, and the bottom corners are cut by two pixels.
                e.Graphics.FillPolygon(brush, new Point[]{
                    new Point(bounds.X, bounds.Y),
                    new Point(bounds.X+2, bounds.Y+2),
                    new Point(bounds.Right-2, bounds.Y+2),
                    new Point(bounds.Right, bounds.Y),
                    new Point(bounds.Right, bounds.Bottom-2),
                    new Point(bounds.Right-2, bounds.Bottom),
                    new Point(bounds.X+2, bounds.Bottom),
                    new Point(bounds.X, bounds.Bottom-2)
                });
            }
            else
            {
                // Horizontal shape: the left edge is set in two pixels with slanted ends reaching
                // the corners, and the right corners are cut by two pixels.
                e.Graphics.FillPolygon(brush, new Point[]{
                    new Point(bounds.X, bounds.Y), 
                    new Point(bounds.Right-2, bounds.Y), 
                    new Point(bounds.Right, bounds.Y+2),
                    new Point(bounds.Right, bounds.Bottom-2),
                    new Point(bounds.Right-2, bounds.Bottom),
                    new Point(bounds.X, bounds.Bottom),
                    new Point(bounds.X+2, bounds.Bottom-2),
                    new Point(bounds.X+2, bounds.Y+2) 
                });
            }

            // The brush is disposed by hand because it is assigned on two paths. The arrow is
            // drawn after the fill so it stays on top.
            brush.Dispose();
            DrawExtensionArrow(e, bounds, vertical);
        }

        private void DrawExtensionArrow(PaintEventArgs e, Rectangle bounds, bool vertical)
        {
            // Both modes are reset so the small arrow shapes fall exactly on pixels. The modes
            // stay reset for later painting.
            e.Graphics.SmoothingMode = SmoothingMode.None;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.None;

            if (vertical)
            {
                // Vertical: a right-pointing triangle near the right edge, a pixel below center,
                // with a short vertical bar to its left. Each shape is drawn in white one pixel
                // right and down, then in black over it, giving a shadow.
                int x = bounds.Right - 11;
                int y = bounds.Y + bounds.Height / 2 + 1;

                e.Graphics.FillPolygon(Brushes.White, new Point[]{new Point(x + 4, y - 2), new Point(x + 7, y + 1), new Point(x + 4, y + 4)});
                e.Graphics.FillPolygon(Brushes.Black, new Point[]{new Point(x + 3, y - 3), new Point(x + 6, y + 0), new Point(x + 3, y + 3)});

                e.Graphics.DrawLine(Pens.White, x - 1 + 2, y - 1, x - 1 + 2, y + 3);
                e.Graphics.DrawLine(Pens.Black, x - 1 + 1, y - 2, x - 1 + 1, y + 2);
            }
            else
            {
                // Horizontal: a downward triangle with a bar above it, near the bottom. Example:
                // X=0, Width=12, Bottom=30 gives x=7, y=19, a black triangle at
                // (5,22),(7,25),(10,22), a black bar from (5,19) to (9,19) and a white bar from
                // (6,20) to (10,20).
                int x = bounds.X + bounds.Width / 2 + 1;
                int y = bounds.Bottom - 11;

                e.Graphics.FillPolygon(Brushes.White, new Point[]{new Point(x - 1, y + 4), new Point(x + 1, y + 7), new Point(x + 4, y + 4)});
                e.Graphics.FillPolygon(Brushes.Black, new Point[]{new Point(x - 2, y + 3), new Point(x + 0, y + 6), new Point(x + 3, y + 3)});

                e.Graphics.DrawLine(Pens.White, x - 1, y - 1 + 2, x + 3, y - 1 + 2);
                e.Graphics.DrawLine(Pens.Black, x - 2, y - 1 + 1, x + 2, y - 1 + 1);
            }
        }

        protected override void OnDrawMenuBackground(PaintEventArgs e, Rectangle bounds, Rectangle ownerbounds)
        {
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            using (SolidBrush brush = new SolidBrush(_table.MenuBackground))
            {
                e.Graphics.FillRectangle(brush, bounds);

                // The half-pixel shift matches the HighQuality pixel offset set above, keeping the
                // one-pixel outline on whole pixels.
                using (Pen pen = new Pen(_table.ControlBorder))
                    e.Graphics.DrawRectangle(pen, bounds.X + 0.5F, bounds.Y + 0.5F, bounds.Width - 1, bounds.Height - 1);

                // Each Region is its rectangle with the four corner pixels removed, made as the
                // union of the rectangle narrowed by one and the rectangle shortened by one.
                Region inside = new Region(Rectangle.Inflate(bounds, -1, 0));
                inside.Union(Rectangle.Inflate(bounds, 0, -1));
                Region ownerinside = new Region(Rectangle.Inflate(ownerbounds, -1, 0));
                ownerinside.Union(Rectangle.Inflate(ownerbounds, 0, -1));

                // Where the menu overlaps the owner's interior, the background is painted again
                // over the border. The menu thus joins its owner without a line between them, and
                // with no overlap the intersection is empty and nothing changes.
                inside.Intersect(ownerinside);

                e.Graphics.FillRegion(brush, inside);
                inside.Dispose();
                ownerinside.Dispose();
            }

            // The 23-pixel band down the left edge matches OnDrawCommandBox's band. It ends at
            // X+23, which is why menu separators start at X+24. The band is skipped for menus five
            // pixels high or less, where Height-4 is not positive.
            Rectangle band = new Rectangle(bounds.X + 1, bounds.Y + 2, 23, bounds.Height - 4);

            if (band.Height > 0)
            {
                using (LinearGradientBrush back = CreateLinearBrush(band, true, _table.ToolBarBackgroundA, _table.ToolBarBackgroundB))
                    e.Graphics.FillRectangle(back, band);
            }
        }

        protected override void OnDrawMenuItem(PaintEventArgs e, Rectangle bounds, ButtonState state)
        {
            // Normal items are not painted, and every other state gets the same hovered fill and
            // border.
            if (state == ButtonState.Normal)
                return;

            // Shrinking the local copy keeps the outline inside the item. The caller's bounds are
            // unaffected because Rectangle is passed by value.
            bounds.Width -= 1;
            bounds.Height -= 1;

            using (Brush brush = new SolidBrush(_table.ButtonBackgroundHoveredA))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }

            using (Pen pen = new Pen(_table.ControlBorder))
            {
                e.Graphics.DrawRectangle(pen, bounds);
            }
        }

        protected override void OnDrawMenuGroupItem(PaintEventArgs e, Rectangle bounds, ButtonState drop, bool split)
        {
            // The item background is drawn first with the full bounds. OnDrawMenuItem shrinks only
            // its own copy, so the divider and arrow below use the unshrunk rectangle.
            OnDrawMenuItem(e, bounds, drop);

            if (!split)
            {
                // The divider 20 pixels from the right is drawn only for a non-split item that is
                // Pushed or Checked.
                if (drop == ButtonState.Pushed || drop == ButtonState.Checked)
                {
                    using (Pen pen = new Pen(_table.ControlBorder))
                        e.Graphics.DrawLine(pen, bounds.Right - 20, bounds.Top, bounds.Right - 20, bounds.Bottom);

                }
            }

            // The submenu arrow is a right-pointing triangle, centered vertically and 10 pixels
            // from the right edge. Example: Top 0, Height 20, Right 200 gives points (189,7),
            // (189,13) and (192,10).
            int y = bounds.Top + bounds.Height / 2;
            int x = bounds.Right - 10;

            e.Graphics.FillPolygon(Brushes.Black, new Point[]{
                new Point(x - 1, y - 3), new Point(x - 1, y + 3), new Point(x + 2, y)});
        }

        protected override void OnDrawCommandBox(Graphics gr, Rectangle bounds)
        {
            using (Brush back = new SolidBrush(_table.MenuBackground))
                gr.FillRectangle(back, bounds);

            // Only the local copy is narrowed, giving the same 23-pixel left band as
            // OnDrawMenuBackground over the menu background.
            bounds.Width = 23;
            using (LinearGradientBrush brush = CreateLinearBrush(bounds, true, _table.ToolBarBackgroundA, _table.ToolBarBackgroundB))
                gr.FillRectangle(brush, bounds);
        }

        protected override void OnDrawMenuSeparator(PaintEventArgs e, Rectangle bounds)
        {
            // The line starts at X+24, just past the left band, and runs to Right-1 at the
            // vertical middle.
            using (Pen pen = new Pen(_table.ToolBarBackgroundB)) 
                e.Graphics.DrawLine(pen, bounds.X + 24, bounds.Y + bounds.Height / 2, bounds.Right - 1, bounds.Y + bounds.Height / 2);
        }

        protected override void OnDrawUserFrameBackground(PaintEventArgs e, Rectangle rct)
        {
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // The frame fills top to bottom from FrameBackground to ToolBarBackgroundC.
            // ToolBarBackgroundC is also the fill of the navigation background below.
            using (LinearGradientBrush brush = CreateLinearBrush(rct, false, _table.FrameBackground, _table.ToolBarBackgroundC))
                e.Graphics.FillRectangle(brush, rct);

            using (SolidBrush border = new SolidBrush(_table.ToolBarBackgroundB))
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                using (GraphicsPath path = new GraphicsPath())
                {
                    // Each figure is an edge line plus a quarter arc of a 9-by-9 ellipse, and
                    // closing it encloses the sliver between the corner and the arc. Filling both
                    // slivers in ToolBarBackgroundB makes the frame's top corners look rounded.
                    path.AddLine(rct.X, rct.Y, rct.X, rct.Y + 5);
                    path.AddArc(rct.X, rct.Y, 9, 9, 180.0F, 90.0F);
                    path.CloseFigure();
                    path.AddLine(rct.Right, rct.Y, rct.Right - 5, rct.Y);
                    path.AddArc(rct.Right - 9, rct.Y, 9, 9, 270.0F, 90.0F);
                    path.CloseFigure();

                    e.Graphics.FillPath(border, path);
                }
            }
        }

        protected override void OnDrawUserFrameNavigationBackground(PaintEventArgs e, Rectangle rct)
        {
            using (SolidBrush brush = new SolidBrush(_table.ToolBarBackgroundC))
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    // The outline goes up the left side to an 8-pixel round corner at top left,
                    // and down the right side to a round corner at bottom right; the path is filled
                    // as a closed shape, so the top right and bottom left corners stay square.
                    path.AddLine(rct.X, rct.Bottom, rct.X, rct.Y + 4);
                    path.AddArc(rct.X, rct.Y, 8, 8, 180.0F, 90.0F);
                    path.AddLine(rct.Right, rct.Y, rct.Right, rct.Bottom - 4);
                    path.AddArc(rct.Right - 8, rct.Bottom - 8, 8, 8, 0F, 90.0F);
                    // Smoothing is set after the path is built. Only the fill uses it, and it
                    // stays AntiAlias afterwards.
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                    e.Graphics.FillPath(brush, path);
                }
            }
        }
    }
}
