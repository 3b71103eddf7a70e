/*
 * Builds a form with a DockManager and DockingAreas through Rig, then checks where a ToolBar ends
 * up as it is moved. One path moves it by calling TrackTo with a screen point. Another drags it by
 * its grip with real X pointer events and waits on the message loop. The layout tests write and
 * read it as XML through SaveDockInfos and LoadDockInfos. Each test shows its form before adding
 * frames to manager.DockingFrames, and a newly added bar is expected in the top area.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DockingFrames;
using Xunit;

namespace DockingFrames.Tests {
    /// <summary>
    /// Moving frames between areas and their windows, and putting them back.
    /// </summary>
    public class PlacementTests {
        [Fact]
        public void J3_dragging() {
            // the bar ends in its own window, out of the form that would dispose it
            using( Form form = new Form() )
            using( ToolBar bar = new ToolBar() ) {
                // Rig.Manager sizes the form to 600 by 400, so the point (300, 250) used later
                // lies inside the form and is expected to fall outside both areas.
                DockManager manager = Rig.Manager( form );
                DockingArea top = Rig.Area( manager, DockStyle.Top, "top" );
                DockingArea left = Rig.Area( manager, DockStyle.Left, "left" );
                form.Show();
                bar.ToolBarControls.Add( new ToolBarButton() );
                manager.DockingFrames.Add( bar );
                Assert.Same( top, bar.Parent );
                // into another area, no key held
                Point p = left.PointToScreen( new Point( 0, 100 ) );
                // The cursor is put on the same point that TrackTo is given, so the pointer and
                // the argument agree.
                Cursor.Position = p;
                manager.TrackTo( p, bar );
                Assert.Same( left, bar.Parent );
                // The target was (0, 100) in the left area's client space, so the bar's top lands
                // at that y, 100.
                Assert.Equal( 100, bar.Top );
                // along its line
                p = left.PointToScreen( new Point( 0, 150 ) );
                Cursor.Position = p;
                manager.TrackTo( p, bar );
                Assert.Equal( 150, bar.Top );
                // out of every area into its own window
                p = form.PointToScreen( new Point( 300, 250 ) );
                Cursor.Position = p;
                manager.TrackTo( p, bar );
                Assert.True( bar.IsFloating );
                Assert.True( bar.FloatingForm.Visible );
                // The floating window is placed with its corner at the screen point itself.
                Assert.Equal( p, bar.FloatingForm.Location );
            }
        }

        [Fact]
        public void J3_a_drag_by_the_grip_goes_on_after_each_change_of_parent() {
            using( Form form = new Form() )
            using( ToolBar bar = new ToolBar() ) {
                DockManager manager = Rig.Manager( form );
                DockingArea top = Rig.Area( manager, DockStyle.Top, "top" );
                form.Show();
                // a bar that stays, as the menu bar does in a program
                manager.DockingFrames.Add( new ToolBar() );
                bar.ToolBarControls.Add( new ToolBarTextBox() );
                manager.DockingFrames.Add( bar );
                // ToolBarTextBox hosts a control with a window handle of its own, taken here to
                // compare after all the changes of parent.
                IntPtr hosted = bar.Controls[0].Handle;
                // The grip point is 3 pixels in from the bar's left edge at half its height, in
                // screen coordinates.
                Point grip = bar.PointToScreen( new Point( 3, bar.Height / 2 ) );
                // Both points come from the bar's PointToScreen, so grab is the grip's offset from
                // the bar's left edge, 3.
                int grab = grip.X - bar.PointToScreen( Point.Empty ).X;
                // Presses the left button at the grip through the X server, so the drag runs
                // through the real message loop.
                Rig.Pointer( grip, true );
                try {
                    // out into its own window, on in it, back into the area and along its line: the
                    // bar follows, with the point where it was taken under the pointer
                    foreach( Size step in new Size[] { new Size( 0, 200 ), new Size( 100, 250 ), new Size( 200, 0 ), new Size( 300, 0 ) } ) {
                        Point p = grip + step;
                        Rig.Pointer( p );
                        // Until pumps messages for up to two seconds. The bar must float only on
                        // the steps with a vertical offset, and its left edge must sit at p.X
                        // minus grab. For step (100, 250) the bar floats, and its left edge is
                        // grip.X + 100 - 3.
                        Assert.True( Rig.Until( () => bar.IsFloating == ( step.Height > 0 ) && bar.PointToScreen( Point.Empty ).X == p.X - grab ),
                            "lost at " + step + ": " + bar.PointToScreen( Point.Empty ) );
                    }
                } finally {
                    // Runs even when an assert throws, so the button is not left held for the
                    // tests that follow.
                    Rig.Pointer( grip, false );
                    Rig.Until( () => !bar.Capture );
                }
                // The last step, (300, 0), stays on the top area's line, so the bar ends docked
                // there.
                Assert.Same( top, bar.Parent );
                // the hosted control keeps its window
                Assert.Equal( hosted, bar.Controls[0].Handle );
            }
        }

        [Fact]
        public void J5_layout_memory() {
            using( Form form = new Form() ) {
                DockManager manager = Rig.Manager( form );
                DockingArea top = Rig.Area( manager, DockStyle.Top, "top" );
                DockingArea left = Rig.Area( manager, DockStyle.Left, "left" );
                form.Show();
                ToolBar bar = new ToolBar();
                // The guid keys the bar's entry in the saved layout.
                bar.Guid = "bar";
                bar.ToolBarControls.Add( new ToolBarButton() );
                // The default place is x 50 in the top area, and that is where the bar sits when
                // the layout is saved.
                manager.SetDefaultDock( bar, new Point( 50, 0 ), top );
                manager.DockingFrames.Add( bar );
                Assert.Same( top, bar.Parent );
                StringWriter xml = new StringWriter();
                using( XmlWriter writer = XmlWriter.Create( xml ) )
                    Assert.True( manager.SaveDockInfos( writer ) );
                // The bar is moved by hand after saving, so loading has a change to undo.
                bar.Parent = left;
                using( XmlReader reader = XmlReader.Create( new StringReader( xml.ToString() ) ) )
                    Assert.True( manager.LoadDockInfos( reader ) );
                Assert.Same( top, bar.Parent );
                // The bar is back at the place held at save time: the top area at x 50.
                Assert.Equal( 50, bar.Left );
            }
        }

        [Fact]
        public void J5_an_empty_layout_and_a_lone_dock_info_read_back() {
            // no frame yet: the layout is one self-closed element
            DockManager manager = new DockManager();
            // No form or area is needed to write and read an empty layout.
            StringWriter xml = new StringWriter();
            using( XmlWriter writer = XmlWriter.Create( xml ) )
                Assert.True( manager.SaveDockInfos( writer ) );
            using( XmlReader reader = XmlReader.Create( new StringReader( xml.ToString() ) ) )
                Assert.True( manager.LoadDockInfos( reader ) );
            // a place on its own, through the XML serializer
            DockInfo info = new DockInfo();
            info.DockGuid = "top";
            info.Location = new Point( 5, 6 );
            // A single DockInfo must round-trip through XmlSerializer, keeping both DockGuid and
            // Location.
            XmlSerializer serializer = new XmlSerializer( typeof( DockInfo ) );
            xml = new StringWriter();
            serializer.Serialize( xml, info );
            info = (DockInfo)serializer.Deserialize( new StringReader( xml.ToString() ) );
            Assert.Equal( "top", info.DockGuid );
            Assert.Equal( new Point( 5, 6 ), info.Location );
        }

        [Fact]
        public void J5_a_frame_given_a_stored_guid_goes_to_its_place() {
            using( Form form = new Form() ) {
                DockManager manager = Rig.Manager( form );
                DockingArea top = Rig.Area( manager, DockStyle.Top, "top" );
                DockingArea left = Rig.Area( manager, DockStyle.Left, "left" );
                form.Show();
                // The stored layout maps key "bar" to the left area at location "0, 40".
                string layout = "<dictionary><item><key>bar</key><value><dockguid>left</dockguid><location>0, 40</location></value></item></dictionary>";
                using( XmlReader reader = XmlReader.Create( new StringReader( layout ) ) )
                    Assert.True( manager.LoadDockInfos( reader ) );
                ToolBar bar = new ToolBar();
                bar.ToolBarControls.Add( new ToolBarButton() );
                manager.DockingFrames.Add( bar );
                // With no guid set, the stored entry does not apply yet and the bar lands in the
                // top area.
                Assert.Same( top, bar.Parent );
                // Setting the guid alone moves the bar to its stored place: left area, top 40.
                bar.Guid = "bar";
                Assert.Same( left, bar.Parent );
                Assert.Equal( 40, bar.Top );
            }
        }
    }
}
