/*
 * Tests Frame through TestFrame, a subclass that exposes ConvertArea, places Target items at fixed
 * bounds and logs what reaches them. The frame's border-track and click hooks log into the same
 * shared list. Mouse events go in through Rig.Mouse, and Take reads and clears the log so it can
 * be compared with the expected order of events. Other tests cover how border and caption size the
 * core and how a frame floats in a window owned by a form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DockingFrames;
using Xunit;

namespace DockingFrames.Tests {
    /// <summary>
    /// The rules of Frame, the base of every frame and menu.
    /// </summary>
    public class FrameTests {
        /// <summary>
        /// A mouse target that records each mouse call with its name and the event's coordinates;
        /// paint, hover and focus calls are ignored.
        /// </summary>
        class Target : IMouseTarget {
            public string Name;
            public List<string> Log;
            public Rectangle Bounds { get; set; }
            public bool Visible { get { return true; } }
            public bool Enabled { get { return true; } }
            public bool Overflown { get { return false; } }
            public void Paint( PaintEventArgs e ) { }
            public void MouseDown( MouseEventArgs e ) { Log.Add( Name + " down " + e.X + "," + e.Y ); }
            public void MouseMove( MouseEventArgs e ) { Log.Add( Name + " move " + e.X + "," + e.Y ); }
            public void MouseUp( MouseEventArgs e ) { Log.Add( Name + " up " + e.X + "," + e.Y ); }
            public void MouseEnter( EventArgs e ) { Log.Add( Name + " enter" ); }
            public void MouseHover( EventArgs e ) { }
            public void MouseLeave( EventArgs e ) { Log.Add( Name + " leave" ); }
            public void FocusNext() { }
        }

        class TestFrame : Frame {
            public List<string> Log = new List<string>();
            public List<Target> Targets = new List<Target>();

            public TestFrame() {
                Size = new Size( 100, 80 );
            }

            public void Add( string name, Rectangle bounds ) {
                // Every target writes into the frame's own log, so entries from all targets and
                // from the frame keep one order.
                Targets.Add( new Target { Name = name, Log = Log, Bounds = bounds } );
            }

            public Rectangle Convert( Rectangle area, bool outer ) {
                return ConvertArea( area, outer );
            }

            /// <summary>
            /// Targets are tried in the order they were added, so the first whose bounds hold the
            /// point wins; a point outside all of them goes to Frame's own lookup.
            /// </summary>
            protected override IMouseTarget GetMouseTargetAt( int x, int y ) {
                foreach( Target target in Targets )
                    if( target.Bounds.Contains( x, y ) )
                        return target;
                return base.GetMouseTargetAt( x, y );
            }

            /// <summary>
            /// Logs the drag segment with the press point and the current point, which the caption
            /// test compares.
            /// </summary>
            protected override void OnBorderTrack( DragCode segment, Point start, Point current ) {
                Log.Add( segment + " " + start.X + "," + start.Y + " " + current.X + "," + current.Y );
            }

            protected override void OnClickedItem( IMouseTargetClickedEventArgs e ) {
                Log.Add( "clicked " + ((Target)e.ClickedItem).Name );
            }
        }

        /// <summary>
        /// Returns a copy of the log and empties it, so each assertion sees only the events since
        /// the previous Take.
        /// </summary>
        static List<string> Take( TestFrame frame ) {
            List<string> log = new List<string>( frame.Log );
            frame.Log.Clear();
            return log;
        }

        [Fact]
        public void Border_and_caption_surround_the_core() {
            using( TestFrame frame = new TestFrame() ) {
                frame.BorderStrength = 2;
                frame.CaptionHeight = 18;
                // With border 2 and caption 18 on a 100 by 80 frame, the core starts at 2,20 and
                // measures 100-4=96 by 80-20-2=58; converting it outward gives back the client
                // rectangle.
                Assert.Equal( new Rectangle( 2, 20, 96, 58 ), frame.CoreRectangle );
                Assert.Equal( frame.ClientRectangle, frame.Convert( frame.CoreRectangle, true ) );
                // PointToCore adds the core origin, so 5,5 becomes 7,25.
                Assert.Equal( new Point( 7, 25 ), frame.PointToCore( new Point( 5, 5 ) ) );
                frame.HasCaption = false;
                // Without a caption only the border is left: 2,2 and 96 by 76.
                Assert.Equal( new Rectangle( 2, 2, 96, 76 ), frame.DisplayRectangle );
                frame.CoreSize = new Size( 50, 40 );
                // Setting CoreSize grows the frame by the border on both sides: 50+4 by 40+4.
                Assert.Equal( new Size( 54, 44 ), frame.Size );
            }
        }

        [Fact]
        public void Mouse_reaches_targets_in_their_own_coordinates() {
            using( TestFrame frame = new TestFrame() ) {
                frame.Add( "a", new Rectangle( 10, 30, 20, 20 ) );
                frame.Add( "b", new Rectangle( 40, 30, 20, 20 ) );
                // Moving onto a enters it and hands over the point relative to its bounds: 15-10,
                // 35-30 gives 5,5.
                Rig.Mouse( frame, "OnMouseMove", MouseButtons.None, new Point( 15, 35 ) );
                Assert.Equal( new[] { "a enter", "a move 5,5" }, Take( frame ) );
                Rig.Mouse( frame, "OnMouseMove", MouseButtons.None, new Point( 45, 36 ) );
                // Moving to b leaves a before b is entered.
                Assert.Equal( new[] { "a leave", "b enter", "b move 5,6" }, Take( frame ) );
                // the pressed target keeps the mouse off its bounds
                Rig.Mouse( frame, "OnMouseDown", MouseButtons.Left, new Point( 45, 36 ) );
                Rig.Mouse( frame, "OnMouseMove", MouseButtons.Left, new Point( 15, 35 ) );
                // While the button is held, b keeps getting the moves outside its bounds, so 15,35
                // arrives as 15-40, 35-30 = -25,5.
                Assert.Equal( new[] { "b down 5,6", "b move -25,5" }, Take( frame ) );
                Rig.Mouse( frame, "OnMouseUp", MouseButtons.Left, new Point( 15, 35 ) );
                // b gets the release at the same offset and only then its leave.
                Assert.Equal( new[] { "b up -25,5", "b leave" }, Take( frame ) );
            }
        }

        [Fact]
        public void Click_only_when_released_inside() {
            using( TestFrame frame = new TestFrame() ) {
                frame.Add( "a", new Rectangle( 10, 30, 20, 20 ) );
                Rig.Mouse( frame, "OnMouseDown", MouseButtons.Left, new Point( 15, 35 ) );
                // 29,49 is still inside a's bounds of 10 to 29 by 30 to 49, so this counts as a
                // click; 30,35 lies one pixel past the right edge, so no click follows.
                Rig.Mouse( frame, "OnMouseUp", MouseButtons.Left, new Point( 29, 49 ) );
                Assert.Contains( "clicked a", Take( frame ) );
                Rig.Mouse( frame, "OnMouseDown", MouseButtons.Left, new Point( 15, 35 ) );
                Rig.Mouse( frame, "OnMouseUp", MouseButtons.Left, new Point( 30, 35 ) );
                Assert.DoesNotContain( "clicked a", Take( frame ) );
            }
        }

        [Fact]
        public void Press_on_the_caption_tracks_until_release() {
            using( TestFrame frame = new TestFrame() ) {
                // A press in the caption at 50,5 starts a Move track; only the move with the left
                // button held is logged, while the move without a button and the move after
                // release log nothing.
                Rig.Mouse( frame, "OnMouseDown", MouseButtons.Left, new Point( 50, 5 ) );
                Rig.Mouse( frame, "OnMouseMove", MouseButtons.Left, new Point( 60, 15 ) );
                Rig.Mouse( frame, "OnMouseMove", MouseButtons.None, new Point( 70, 15 ) );
                Rig.Mouse( frame, "OnMouseUp", MouseButtons.Left, new Point( 70, 15 ) );
                Rig.Mouse( frame, "OnMouseMove", MouseButtons.Left, new Point( 80, 15 ) );
                Assert.Equal( new[] { "Move 50,5 60,15" }, Take( frame ) );
                // the core starts nothing
                Rig.Mouse( frame, "OnMouseDown", MouseButtons.Left, new Point( 50, 50 ) );
                Rig.Mouse( frame, "OnMouseMove", MouseButtons.Left, new Point( 60, 60 ) );
                Assert.Empty( Take( frame ) );
            }
        }

        [Fact]
        public void Floating_window_follows_the_frame() {
            using( Form owner = new Form() )
            using( TestFrame frame = new TestFrame() ) {
                owner.Show();
                int moves = 0;
                // Counts FloatLocationChanged events, which moving the floating form is expected
                // to raise.
                frame.FloatLocationChanged += delegate { moves++; };
                // MakeFloat puts the frame in a FloatingForm owned by the form, hidden until the
                // frame is shown.
                frame.MakeFloat( owner );
                Assert.True( frame.IsFloating );
                Assert.Same( owner, frame.OwnerForm );
                Assert.False( frame.FloatingForm.Visible );
                frame.Show();
                Assert.True( frame.FloatingForm.Visible );
                frame.Size = new Size( 150, 60 );
                // The floating form's client size follows the frame's size.
                Assert.Equal( frame.Size, frame.FloatingForm.ClientSize );
                frame.FloatingForm.Location = new Point( 200, 150 );
                Assert.True( moves > 0 );
                frame.Hide();
                Assert.False( frame.FloatingForm.Visible );
                frame.Show();
                // Adding the frame to a control docks it again, so it no longer floats and its
                // floating form is hidden.
                owner.Controls.Add( frame );
                Assert.False( frame.IsFloating );
                Assert.False( frame.FloatingForm.Visible );
            }
        }
    }
}
