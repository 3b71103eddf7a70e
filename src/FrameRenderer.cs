using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DockingFrames {
	/// <summary>
	/// It's the central class of DF-Graphics. It manages all drawing operations, through several color tables (see <see cref="FrameColorTable"/>).
	/// Custom skins are provided creating derived classes, or more easily, creating a derived <see cref="FrameColorTable"/>.
	/// DF-Graphics is all about "renderers" and "color tables".
	/// For advanced skinning, you can derive this class too.
	/// See the following classes to have an idea of what a "color table" is:
	/// <seealso cref="SilverColorTable"/>, <seealso cref="LunaColorTable" />
	/// </summary>
	public abstract class FrameRenderer {

		/// <summary>
		/// The maximum size usable with <see cref="FrameStyle"/> and Graphics methods
		/// </summary>
		public static readonly Size MAXSIZE = new Size(short.MaxValue, short.MaxValue);

		/// <summary>
		/// The matrix used to create a disabled image
		/// </summary>
		public readonly static ColorMatrix DisabledMatrix = new ColorMatrix(new float[][]{
				new float[] {.34f, .33f, .33f, 0, 0 },
				new float[] {.33f, .34f, .33f, 0, 0 },
				new float[] {.33f, .33f, .34f, 0, 0 },
				new float[] {0, 0, 0, .75f, 0 },
				new float[] {0, 0, 0, 0, 1 }
			});

		/// <summary>
		/// Divides a rectangle into two, following the specified limit
		/// </summary>
		/// <param name="input">the rectangle to be divided</param>
		/// <param name="cut">The splitting position</param>
		/// <param name="a">The first rectangle</param>
		/// <param name="b">The second rectangle</param>
		/// <param name="vertical">If <see langword="true"/> the first rectangle is the upper part. If <see langword="false"/> the first rectangle is the left part.</param>
		public static void DivideRectangle(Rectangle input, int cut, bool vertical, out Rectangle a, out Rectangle b) {
			// The first part keeps the cut as its size, so it covers the rows or columns from the
			// start up to just before the cut. For example, input (0,0,100,50) with cut 30 and
			// vertical set gives a = (0,0,100,30), which covers rows 0 to 29.
			a = vertical ? new Rectangle(input.X, input.Y, input.Width, cut) : new Rectangle(input.X, input.Y, cut, input.Height);
			// The second part starts one past the cut, so the line at the cut belongs to neither
			// part and is left free for a divider. In the example above, b = (0,31,100,19), and
			// row 30 is not covered. The cut is not clamped. A cut that is negative, or at least
			// the full size, gives rectangles with a negative size.
			b = vertical ? new Rectangle(input.X, input.Y + cut + 1, input.Width, input.Height - cut - 1) : new Rectangle(input.X + cut + 1, input.Y, input.Width - cut - 1, input.Height);
		}
		/// <summary>
		/// Draws the background of a caption button. If <paramref name="rct"/> size is less than 2x2 nothing will be drawn.
		/// </summary>
		/// <param name="e">The event </param>
		/// <param name="rct">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="lightcaption">True if the caption is active. False otherwise</param>
		public void DrawCaptionButtonBackground(PaintEventArgs e, Rectangle rct, ButtonState state, bool lightcaption) {
			// An empty or zero-size area returns before the skin is called. This way
			// OnDrawCaptionButtonBackground only ever sees a rectangle of at least 1x1 and a
			// non-null Graphics.
			if (e == null || e.Graphics == null || rct.Width < 1 || rct.Height < 1) return;
			OnDrawCaptionButtonBackground(e, rct, state, lightcaption);
		}

		/// <summary>
		/// Draws the glyph of a caption button. If <paramref name="rct"/> size is less than 2x2 nothing will be drawn.
		/// </summary>
		/// <param name="e">The event </param>
		/// <param name="rct">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="type">Button type</param>
		/// <param name="lightcaption">True if the caption is active. False otherwise</param>
		public void DrawCaptionButtonGlyph(PaintEventArgs e, Rectangle rct, ButtonState state, CaptionButtonType type, bool lightcaption) {
			// This is the same guard as for the button background. Overrides of
			// OnDrawCaptionButtonGlyph can rely on a drawable area of at least 1x1.
			if (e == null || e.Graphics == null || rct.Width < 1 || rct.Height < 1) return;
			OnDrawCaptionButtonGlyph(e, rct, state, type, lightcaption);
		}

		/// <summary>
		/// Draws a docking area background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="thisrct">The docking area to be drawn</param>
		/// <param name="frmrct">The whole frame size</param>
		public void DrawDockingAreaBackground(PaintEventArgs e, Rectangle thisrct, Rectangle frmrct) {
			// Only the area being painted has to be non-empty. The frame rectangle is checked on
			// the next line.
			if (e == null || e.Graphics == null || thisrct.Width < 1 || thisrct.Height < 1) return;
			// An empty frame rectangle is replaced by the docking area itself. This way the skin
			// always gets a frame of at least 1x1, for example when it sizes a gradient from it.
			if (frmrct.Width < 1 || frmrct.Height < 1) frmrct = thisrct;
			OnPaintDockingAreaBackground(e, thisrct, frmrct);
		}

		/// <summary>
		/// Draws the frame border. <paramref name="rct"/> must be at least as large as <paramref name="thickness"/>*2, and <paramref name="thickness"/> must be at least equal to 1
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="thickness">The border thickness</param>
		public void DrawFrameBorder(PaintEventArgs e, Rectangle rct, int thickness) {
			// The border must fit twice in each direction, once for each side. With a thickness of
			// 3, anything smaller than 6x6 draws nothing. A thickness of zero or less also returns
			// early.
			if (e == null || e.Graphics == null || thickness < 1 || rct.Width < thickness * 2 || rct.Height < thickness * 2) return;
			OnPaintFrameBorder(e, rct, thickness);
		}

		/// <summary>
		/// Draws the caption background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The caption bounds</param>
		public void DrawCaptionBackground(PaintEventArgs e, Rectangle rct) {
			// Only the Graphics is checked here, not the rectangle. OnDrawCaptionBackground can
			// receive an empty or negative-size rectangle.
			if (e == null || e.Graphics == null) return;
			OnDrawCaptionBackground(e, rct);
		}

		/// <summary>
		/// Draws the caption text
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The caption bounds</param>
		/// <param name="text">The caption text</param>
		/// <param name="lightcaption">True if the caption is active. False otherwise</param>
		public void DrawCaptionText(PaintEventArgs e, Rectangle rct, string text, bool lightcaption) {
			// The rectangle and the text are not checked, so OnDrawCaptionText can receive null
			// text or empty bounds.
			if (e == null || e.Graphics == null) return;
			OnDrawCaptionText(e, rct, text, lightcaption);
		}

		/// <summary>
		/// Draws a tool bar background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="shaped">Indicates if the frame is shaped</param>
		/// <param name="vertical">Indicates if the bar is vertical</param>
		public void DrawToolBarBackground(PaintEventArgs e, Rectangle rct, bool shaped, bool vertical) {
			// The tool bar background is only drawn for a non-empty area.
			if (e == null || e.Graphics == null || rct.Width < 1 || rct.Height < 1) return;
			OnDrawToolBarBackground(e, rct, shaped, vertical);
		}

		/// <summary>
		/// Draws a user frame background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		public void DrawUserFrameBackground(PaintEventArgs e, Rectangle rct) {
			// The bounds are not checked, so the skin must cope with an empty rectangle.
			if (e == null || e.Graphics == null) return;
			OnDrawUserFrameBackground(e, rct);
		}

		/// <summary>
		/// Draws a user frame navigation bar background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		public void DrawUserFrameNavigationBackground(PaintEventArgs e, Rectangle rct) {
			// The bounds are not checked, so the skin must cope with an empty rectangle.
			if (e == null || e.Graphics == null) return;
			OnDrawUserFrameNavigationBackground(e, rct);
		}

		/// <summary>
		/// Draws a bar grip
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="vertical">Indicates if the grip is vertical</param>
		public void DrawGrip(PaintEventArgs e, Rectangle rct, bool vertical) {
			// The grip bounds are not checked, so OnDrawGrip can receive a zero-size rectangle.
			if (e == null || e.Graphics == null) return;
			OnDrawGrip(e, rct, vertical);
		}

		/// <summary>
		/// Draws a button
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="vertical">Indicates if the button is vertical</param>
		public void DrawButton(PaintEventArgs e, Rectangle rct, ButtonState state, bool vertical) {
			// Skins only get a button area of at least 1x1.
			if (e == null || e.Graphics == null || rct.Width < 1 || rct.Height < 1) return;
			OnDrawButton(e, rct, state, vertical);
		}

		/// <summary>
		/// Draws a non-extension button into a menu bar
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="vertical">Indicates if the button is vertical</param>
		public void DrawMenuBarButton(PaintEventArgs e, Rectangle rct, ButtonState state, bool vertical) {
			// Skins only get a menu bar button area of at least 1x1.
			if (e == null || e.Graphics == null || rct.Width < 1 || rct.Height < 1) return;
			OnDrawMenuBarButton(e, rct, state, vertical);
		}

		/// <summary>
		/// Draws an image into a button, frame, etc...
		/// </summary>
		/// <param name="gr">The graphics</param>
		/// <param name="img">The image</param>
		/// <param name="bounds">the area</param>
		public void DrawImage(Graphics gr, Image img, Rectangle bounds, bool enabled) {
			// A null image, or bounds of zero size, return early. OnDrawImage depends on this,
			// because it divides by the bounds width and height and reads the image size.
			if (gr == null || img == null || bounds.Width < 1 || bounds.Height < 1) return;
			OnDrawImage(gr, img, bounds, enabled);
		}

		/// <summary>
		/// Draws an image into a button, frame, etc...
		/// </summary>
		/// <param name="gr">The graphics</param>
		/// <param name="img">The image</param>
		/// <param name="bounds">the area</param>
		protected virtual void OnDrawImage(Graphics gr, Image img, Rectangle bounds, bool enabled) {
			// The scale is kept as an integer ratio in thousandths, to avoid floating point. It
			// takes the larger of the width and height ratios, so the image fits inside bounds
			// with its aspect ratio kept. The floor of 1000 means the image is only ever shrunk,
			// never enlarged. For example, a 32x16 image in 16x16 bounds gives ratios 2000 and
			// 1000, so the ratio is 2000. An 8x8 image in the same bounds gives 500, which is
			// raised to 1000 and leaves the image at its own size. Bounds are at least 1x1 here
			// because DrawImage checks them, so the division cannot be by zero.
			int ratio = Math.Max(1000, Math.Max(1000 * img.Width / bounds.Width, 1000 * img.Height / bounds.Height));
			// Each side is divided by the same ratio and never goes below 1 pixel, so a very thin
			// image still draws something. With the 32x16 image and a ratio of 2000, the target is
			// 16x8. Integer division rounds down, so the result never goes past bounds.
			Rectangle img_rct = new Rectangle(0, 0, Math.Max(1, 1000 * img.Width / ratio), Math.Max(1, 1000 * img.Height / ratio));
			// The scaled image is centred in bounds. Any odd leftover pixel goes to the right or
			// bottom side. For example, a width of 15 in bounds 16 wide gives an offset of 0.
			img_rct.X = bounds.X + (bounds.Width - img_rct.Width) / 2;
			// The same centring is applied vertically. The 16x8 target in 16x16 bounds gets an
			// offset of 4, so it covers rows 4 to 11.
			img_rct.Y = bounds.Y + (bounds.Height - img_rct.Height) / 2;
			ImageAttributes attrs = new ImageAttributes();
			// The colour matrix is only set for disabled images. Enabled images are drawn with
			// empty attributes, which leaves their colours unchanged.
			if (!enabled)
				attrs.SetColorMatrix(DisabledMatrix);
			// The source is always the whole image, in pixels, and the destination is the scaled
			// rectangle. This means GDI+ does the resampling, and the image is never cropped.
			gr.DrawImage(img, img_rct, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attrs);
			attrs.Dispose();
		}

		/// <summary>
		/// Draws a standard rectangular separator
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The separator bounds</param>
		/// <param name="vertical">Indicates if the separator is vertical</param>
		public void DrawSeparator(PaintEventArgs e, Rectangle bounds, bool vertical) {
			// The separator bounds are not checked, so the skin may get an empty rectangle.
			if (e == null || e.Graphics == null) return;
			OnDrawSeparator(e, bounds, vertical);
		}

		/// <summary>
		/// Draws a standard drop down button
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The drawing area</param>
		/// <param name="vertical">Indicates if the button is vertical</param>
		/// <param name="split">Indicates if the item has both button and drop down button</param>
		/// <param name="statebtn">The state of the button</param>
		/// <param name="statedrop">The state of the drop down</param>
		public void DrawDropDownButton(PaintEventArgs e, Rectangle bounds, bool vertical, bool split, ButtonState statebtn, ButtonState statedrop) {
			// The whole item area must be non-empty. How it is split between the button and the
			// drop down part is left to the skin.
			if (e == null || e.Graphics == null || bounds.Width < 1 || bounds.Height < 1) return;
			OnDrawDropDownButton(e, bounds, vertical, split, statebtn, statedrop);
		}

		/// <summary>
		/// Draws an extension button
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="vertical">Indicates if the button is vertical</param>
		public void DrawExtensionButton(PaintEventArgs e, Rectangle bounds, ButtonState state, bool vertical) {
			// The bounds are not checked for the extension button.
			if (e == null || e.Graphics == null) return;
			OnDrawExtensionButton(e, bounds, state, vertical);
		}

		/// <summary>
		/// Draws a menu background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The menu bounds</param>
		/// <param name="ownerbounds">Its owner control space. Can be used to draw the side line of a menu item.</param>
		public void DrawMenuBackground(PaintEventArgs e, Rectangle bounds, Rectangle ownerbounds) {
			// Only the menu bounds are checked. The owner bounds can be empty.
			if (e == null || e.Graphics == null || bounds.Width < 1 || bounds.Height < 1) return;
			OnDrawMenuBackground(e, bounds, ownerbounds);
		}

		/// <summary>
		/// Draws a standard menu item
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The menu item bounds</param>
		/// <param name="state">The state</param>
		public void DrawMenuItem(PaintEventArgs e, Rectangle bounds, ButtonState state) {
			// The menu item bounds are not checked.
			if (e == null || e.Graphics == null) return;
			OnDrawMenuItem(e, bounds, state);
		}

		/// <summary>
		/// Draws a group of menu items.
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The menu item bounds</param>
		/// <param name="drop">The drop down button state. Drop down button is below the first menu item button.</param>
		/// <param name="split">Indicates if the first item has a button too. If false it means that the drop down button has enough place to cover the whole width of the group</param>
		public void DrawMenuGroupItem(PaintEventArgs e, Rectangle bounds, ButtonState drop, bool split) {
			// The group bounds are not checked.
			if (e == null || e.Graphics == null) return;
			OnDrawMenuGroupItem(e, bounds, drop, split);
		}

		/// <summary>
		/// Draws a menu separation line
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The bounds</param>
		public void DrawMenuSeparator(PaintEventArgs e, Rectangle bounds) {
			// The separator bounds are not checked.
			if (e == null || e.Graphics == null) return;
			OnDrawMenuSeparator(e, bounds);
		}

		/// <summary>
		/// Draws the focus rectangle of a command box
		/// </summary>
		/// <param name="gr">The graphics</param>
		/// <param name="bounds">The bounds</param>
		public void DrawCommandBox(Graphics gr, Rectangle bounds) {
			// The Graphics and a non-empty area are required before the focus rectangle is handed
			// on.
			if (gr == null || bounds.Width < 1 || bounds.Height < 1) return;
			OnDrawCommandBox(gr, bounds);
		}

		/// <summary>
		/// Measures the size of a text, with the specified limits. Limits are inclusive. The returned size can only satisfy maxsize constraint.
		/// </summary>
		/// <param name="gr">The graphics</param>
		/// <param name="text">The text</param>
		/// <param name="maxsize">The size</param>
		/// <param name="alignment">Alignment</param>
		/// <param name="vertical">True to measure a text if needed to paint it vertically</param>
		/// <returns>The size of the text</returns>
		public Size MeasureText(Graphics gr, string text, Size maxsize, StringAlignment alignment, bool vertical) {
			// A null Graphics or null text measures as Size.Empty. An empty string is not caught
			// here and goes on to OnMeasureText.
			if (gr == null || text == null) return Size.Empty;
			return OnMeasureText(gr, text, maxsize, alignment, vertical);
		}

		/// <summary>
		/// Draws some text
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="text">The text</param>
		/// <param name="bounds">The area</param>
		/// <param name="alignment">Alignment</param>
		/// <param name="vertical">True to draw text vertically</param>
		public void DrawText(PaintEventArgs e, string text, Rectangle bounds, StringAlignment alignment, bool vertical, bool enabled) {
			// Null text, or an empty area, draws nothing. An empty string still reaches
			// OnDrawText.
			if (e == null || e.Graphics == null || text == null || bounds.Width < 1 || bounds.Height < 1) return;
			OnDrawText(e, text, bounds, alignment, vertical, enabled);
		}

		/// <summary>
		/// Draws the background of a caption button
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="lightcaption">True if the caption is active. False otherwise</param>
		protected abstract void OnDrawCaptionButtonBackground(PaintEventArgs e, Rectangle rct, ButtonState state, bool lightcaption);

		/// <summary>
		/// Draws the glyph of a caption button
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="type">Button type</param>
		/// <param name="lightcaption">True if the caption is active. False otherwise</param>
		protected abstract void OnDrawCaptionButtonGlyph(PaintEventArgs e, Rectangle rct, ButtonState state, CaptionButtonType type, bool lightcaption);

		/// <summary>
		/// Draws a docking area background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="thisrct">The docking area to be drawn</param>
		/// <param name="frmrct">The whole frame size</param>
		protected abstract void OnPaintDockingAreaBackground(PaintEventArgs e, Rectangle thisrct, Rectangle frmrct);

		/// <summary>
		/// Draws the frame border
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="thickness">The border thickness</param>
		protected abstract void OnPaintFrameBorder(PaintEventArgs e, Rectangle rct, int thickness);

		/// <summary>
		/// Draws the caption background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The caption bounds</param>
		protected abstract void OnDrawCaptionBackground(PaintEventArgs e, Rectangle rct);

		/// <summary>
		/// Draws the caption text
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The caption bounds</param>
		/// <param name="text">The caption text</param>
		/// <param name="lightcaption">True if the caption is active. False otherwise</param>
		protected abstract void OnDrawCaptionText(PaintEventArgs e, Rectangle rct, string text, bool lightcaption);

		/// <summary>
		/// Draws a tool bar background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="shaped">Indicates if the frame is shaped</param>
		/// <param name="vertical">Indicates if the bar is vertical</param>
		protected abstract void OnDrawToolBarBackground(PaintEventArgs e, Rectangle rct, bool shaped, bool vertical);

		/// <summary>
		/// Draws a user frame background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		protected abstract void OnDrawUserFrameBackground(PaintEventArgs e, Rectangle rct);

		/// <summary>
		/// Draws a user frame navigation bar background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		protected abstract void OnDrawUserFrameNavigationBackground(PaintEventArgs e, Rectangle rct);

		/// <summary>
		/// Draws a bar grip
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="vertical">Indicates if the grip is vertical</param>
		protected abstract void OnDrawGrip(PaintEventArgs e, Rectangle rct, bool vertical);

		/// <summary>
		/// Draws a button
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="vertical">Indicates if the button is vertical</param>
		protected abstract void OnDrawButton(PaintEventArgs e, Rectangle rct, ButtonState state, bool vertical);

		/// <summary>
		/// Draws a non-extension button into a menu bar
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="rct">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="vertical">Indicates if the button is vertical</param>
		protected abstract void OnDrawMenuBarButton(PaintEventArgs e, Rectangle rct, ButtonState state, bool vertical);

		/// <summary>
		/// Draws a standard rectangular separator
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The separator bounds</param>
		/// <param name="vertical">Indicates if the separator is vertical</param>
		protected abstract void OnDrawSeparator(PaintEventArgs e, Rectangle bounds, bool vertical);

		/// <summary>
		/// Draws a standard drop down button
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The drawing area</param>
		/// <param name="vertical">Indicates if the button is vertical</param>
		/// <param name="split">Indicates if the item has both button and drop down button</param>
		/// <param name="statebtn">The state of the button</param>
		/// <param name="statedrop">The state of the drop down</param>
		protected abstract void OnDrawDropDownButton(PaintEventArgs e, Rectangle bounds, bool vertical, bool split, ButtonState statebtn, ButtonState statedrop);

		/// <summary>
		/// Draws an extension button
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The drawing area</param>
		/// <param name="state">The state</param>
		/// <param name="vertical">Indicates if the button is vertical</param>
		protected abstract void OnDrawExtensionButton(PaintEventArgs e, Rectangle bounds, ButtonState state, bool vertical);

		/// <summary>
		/// Draws a menu background
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The menu bounds</param>
		/// <param name="ownerbounds">Its owner control space. Can be used to draw the side line of a menu item.</param>
		protected abstract void OnDrawMenuBackground(PaintEventArgs e, Rectangle bounds, Rectangle ownerbounds);

		/// <summary>
		/// Draws a standard menu item
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The menu item bounds</param>
		/// <param name="state">The state</param>
		protected abstract void OnDrawMenuItem(PaintEventArgs e, Rectangle bounds, ButtonState state);

		/// <summary>
		/// Draws a group of menu items.
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The menu item bounds</param>
		/// <param name="drop">The drop down button state. Drop down button is below the first menu item button.</param>
		/// <param name="split">Indicates if the first item has a button too. If false it means that the drop down button has enough place to cover the whole width of the group</param>
		protected abstract void OnDrawMenuGroupItem(PaintEventArgs e, Rectangle bounds, ButtonState drop, bool split);

		/// <summary>
		/// Draws a menu separation line
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="bounds">The bounds</param>
		protected abstract void OnDrawMenuSeparator(PaintEventArgs e, Rectangle bounds);

		/// <summary>
		/// Draws the focus rectangle of a command box
		/// </summary>
		/// <param name="gr">The graphics</param>
		/// <param name="bounds">The bounds</param>
		protected abstract void OnDrawCommandBox(Graphics gr, Rectangle bounds);

		/// <summary>
		/// Measures the size of a text, with the specified limits. Limits are inclusive.
		/// </summary>
		/// <param name="gr">The graphics</param>
		/// <param name="text">The text</param>
		/// <param name="maxsize">The size</param>
		/// <param name="alignment">Alignment</param>
		/// <param name="vertical">True to measure a text if needed to paint it vertically</param>
		/// <returns>The size of the text</returns>
		protected abstract Size OnMeasureText(Graphics gr, string text, Size maxsize, StringAlignment alignment, bool vertical);

		/// <summary>
		/// Draws some text
		/// </summary>
		/// <param name="e">The event</param>
		/// <param name="text">The text</param>
		/// <param name="bounds">The area</param>
		/// <param name="alignment">Alignment</param>
		/// <param name="vertical">True to draw text vertically</param>
		protected abstract void OnDrawText(PaintEventArgs e, string text, Rectangle bounds, StringAlignment alignment, bool vertical, bool enabled);
	}
}
