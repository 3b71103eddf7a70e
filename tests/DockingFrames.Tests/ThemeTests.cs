/*
 * Paints the same six elements with an Office2003Renderer, once with the silver colour table and
 * once with the luna table. Each sampled pixel must be painted in the silver bitmap and must
 * differ between the two bitmaps.
 */
using System.Drawing;
using System.Windows.Forms;
using DockingFrames;
using Xunit;

namespace DockingFrames.Tests {
    /// <summary>
    /// The renderer paints with either colour table.
    /// </summary>
    public class ThemeTests {
        /// <summary>
        /// Paints six elements side by side, each in a 30x30 cell.
        /// </summary>
        static Bitmap Paint( Office2003ColorTable table ) {
            FrameRenderer renderer = new Office2003Renderer( table );
            // A new Bitmap starts fully transparent, so a non-zero alpha later shows the renderer
            // painted that pixel.
            Bitmap bitmap = new Bitmap( 180, 30 );
            using( Graphics g = Graphics.FromImage( bitmap ) ) {
                PaintEventArgs e = new PaintEventArgs( g, new Rectangle( 0, 0, 180, 30 ) );
                renderer.DrawToolBarBackground( e, new Rectangle( 0, 0, 30, 30 ), false, false );
                renderer.DrawCaptionBackground( e, new Rectangle( 30, 0, 30, 30 ) );
                // This cell starts at x 60, and the sample at x 61 falls near its left edge rather
                // than in its middle.
                renderer.DrawFrameBorder( e, new Rectangle( 60, 0, 30, 30 ), 3 );
                renderer.DrawExtensionButton( e, new Rectangle( 90, 0, 30, 30 ), ButtonState.Normal, false );
                renderer.DrawMenuBackground( e, new Rectangle( 120, 0, 30, 30 ), Rectangle.Empty );
                renderer.DrawButton( e, new Rectangle( 150, 0, 30, 30 ), ButtonState.Pushed, false );
            }
            return bitmap;
        }

        [Fact]
        public void J12_themes() {
            using( Bitmap silver = Paint( new SilverColorTable() ) )
            using( Bitmap luna = Paint( new LunaColorTable() ) ) {
                // Cell n spans x 30n to 30n + 29. It is sampled at x 30n + 15 and y 15, except the
                // border cell.
                for( int cell = 0; cell < 6; cell++ ) {
                    // the border is sampled on its band, the others in the middle
                    Point p = cell == 2 ? new Point( 61, 15 ) : new Point( cell * 30 + 15, 15 );
                    Assert.NotEqual( 0, silver.GetPixel( p.X, p.Y ).A );
                    // Painting with the luna table must change each sampled colour.
                    Assert.NotEqual( silver.GetPixel( p.X, p.Y ), luna.GetPixel( p.X, p.Y ) );
                }
            }
        }
    }
}
