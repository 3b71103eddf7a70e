/*
 * Exercises two frame kinds on a shown form with a manager and areas. A UserFrame pages through
 * its pages with its arrows, and a ToolFrame docks in a left area, floats when tracked over a top
 * area and draws its Text in its caption. Caption renders a frame into a bitmap so that two
 * renderings can be compared pixel by pixel.
 */
using System.Drawing;
using System.Windows.Forms;
using DockingFrames;
using Xunit;

namespace DockingFrames.Tests {
    /// <summary>
    /// The frames a program docks besides bars: user frames with pages and tool frames.
    /// </summary>
    public class FrameKindsTests {
        [Fact]
        public void J10_user_frames() {
            using( Form form = new Form() ) {
                DockManager manager = Rig.Manager( form );
                Rig.Area( manager, DockStyle.Left, "left" );
                form.Show();
                UserFrame frame = new UserFrame();
                UserFramePage[] pages = { new UserFramePage( "one" ), new UserFramePage( "two" ), new UserFramePage( "three" ) };
                frame.Pages.AddRange( pages );
                manager.DockingFrames.Add( frame );
                // Selecting index 2 shows only the third page.
                frame.SelectedPageIndex = 2;
                Assert.True( pages[2].Visible );
                Assert.False( pages[0].Visible );
                // the arrows sit at the top left of the core: left, separator, right
                Point left = frame.PointToCore( new Point( 3 + 9, 9 ) );
                Point right = frame.PointToCore( new Point( 3 + 19 + 6 + 9, 9 ) );
                // The left arrow steps back from page 2 to page 1, hides page 2 and fits page 1 to
                // the frame's display rectangle; the right arrow then steps forward again.
                Rig.Click( frame, left );
                Assert.Equal( 1, frame.SelectedPageIndex );
                Assert.True( pages[1].Visible );
                Assert.False( pages[2].Visible );
                Assert.Equal( frame.DisplayRectangle, pages[1].Bounds );
                Rig.Click( frame, right );
                Assert.Equal( 2, frame.SelectedPageIndex );
            }
        }

        /// <summary>
        /// Draws the whole frame, caption included, into a new bitmap that the caller must dispose.
        /// </summary>
        static Bitmap Caption( ToolFrame frame ) {
            Bitmap bitmap = new Bitmap( frame.Width, frame.Height );
            frame.DrawToBitmap( bitmap, new Rectangle( Point.Empty, frame.Size ) );
            return bitmap;
        }

        [Fact]
        public void J11_tool_frames() {
            using( Form form = new Form() )
            using( ToolFrame tools = new ToolFrame() ) {
                DockManager manager = Rig.Manager( form );
                DockingArea left = Rig.Area( manager, DockStyle.Left, "left" );
                DockingArea top = Rig.Area( manager, DockStyle.Top, "top" );
                form.Show();
                tools.Size = new Size( 150, 200 );
                manager.DockingFrames.Add( tools );
                // Added to the manager, the frame is expected in the left area.
                Assert.Same( left, tools.Parent );
                // the top area refuses it, so it floats there
                Point p = top.PointToScreen( new Point( 300, 0 ) );
                Cursor.Position = p;
                manager.TrackTo( p, tools );
                Assert.True( tools.IsFloating );
                // its caption shows its Text
                int differ = 0;
                using( Bitmap empty = Caption( tools ) ) {
                    tools.Text = "Tools";
                    using( Bitmap named = Caption( tools ) )
                        for( int x = 0; x < tools.Width; x++ )
                            for( int y = 0; y < tools.CoreRectangle.Y; y++ )
                                if( empty.GetPixel( x, y ) != named.GetPixel( x, y ) )
                                    differ++;
                }
                Assert.True( differ > 10 );
            }
        }
    }
}
