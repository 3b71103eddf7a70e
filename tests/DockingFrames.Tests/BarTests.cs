/*
 * Tests for tool bars, the menus they open and command shortcuts, run against real forms. DockBar
 * is the shared setup: it builds a dock manager with a top area, shows the form, and docks a bar
 * holding the given controls, so layout has already run when a test reads Bounds or Overflown.
 * Tests then click through Rig helpers and check layout, command counts and menu visibility. The
 * shortcut test skips windows entirely and hands a key message straight to the application's
 * message filters.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DockingFrames;
using DockingFrames.CommandManager;
using Xunit;

namespace DockingFrames.Tests {
    /// <summary>
    /// Tool bars, the menus they open and the shortcuts of their commands.
    /// </summary>
    public class BarTests {
        static ToolBar DockBar( Form form, params ToolBarControl[] controls ) {
            DockManager manager = Rig.Manager( form );
            Rig.Area( manager, DockStyle.Top, "top" );
            form.Show();
            ToolBar bar = new ToolBar();
            foreach( ToolBarControl control in controls )
                bar.ToolBarControls.Add( control );
            manager.DockingFrames.Add( bar );
            return bar;
        }

        [Fact]
        public void J6_tool_bars() {
            using( Form form = new Form() ) {
                ButtonCommand save = new ButtonCommand();
                int saved = 0;
                save.Click += delegate { saved++; };
                ToolBar bar = DockBar( form, new ToolBarButton( save ), new ToolBarSeparator(),
                    new ToolBarButton(), new ToolBarLabel(), new ToolBarButton(), new ToolBarButton() );
                // side by side between grip and extension button
                int right = bar.CoreRectangle.X + 7;
                // Each control must start at or after the right edge of the one before it, so in
                // list order the controls never overlap and none of them overflows.
                foreach( ToolBarControl control in bar.ToolBarControls ) {
                    Assert.False( control.Overflown );
                    Assert.True( control.Bounds.X >= right );
                    right = control.Bounds.Right;
                }
                Assert.True( right <= bar.CoreRectangle.Right - 13 );
                Rig.Click( bar, Rig.Center( bar.ToolBarControls[0].Bounds ) );
                Assert.Equal( 1, saved );
                // too narrow: the last ones overflow
                form.Width = 100;
                // At 100 pixels the first control still fits while the sixth, index 5, overflows;
                // the controls in between are not checked.
                Assert.False( bar.ToolBarControls[0].Overflown );
                Assert.True( bar.ToolBarControls[5].Overflown );
            }
        }

        [Fact]
        public void J6_a_hidden_control_keeps_its_line_slot() {
            using( Form form = new Form() ) {
                ToolBarButton first = new ToolBarButton(), hidden = new ToolBarButton(), third = new ToolBarButton(), fourth = new ToolBarButton();
                hidden.Visible = false;
                ToolBar bar = DockBar( form, first, hidden, third, fourth );
                bar.Lines = 2;
                // the hidden one holds the second line of the first step, so the next step starts
                // on the first line again
                Assert.Equal( first.Bounds.Y, third.Bounds.Y );
                Assert.True( fourth.Bounds.Y > third.Bounds.Y );
                // The fourth control sits under the third at the same X, so both lines of one step
                // share a column.
                Assert.Equal( third.Bounds.X, fourth.Bounds.X );
            }
        }

        [Fact]
        public void J8_menus() {
            using( Form form = new Form() ) {
                ButtonCommand open = new ButtonCommand();
                open.Text = "Open";
                int opened = 0;
                open.Click += delegate { opened++; };
                ToolBarButton item = new ToolBarButton( open );
                ToolBarDropDownButton drop = new ToolBarDropDownButton();
                drop.ToolBarControls.Add( item );
                drop.ToolBarControls.Add( new ToolBarButton() );
                ToolBar bar = DockBar( form, drop );
                Rig.Click( bar, Rig.Center( drop.Bounds ) );
                // After the click the item's Owner must be a Menu, or this cast throws.
                Menu menu = (Menu)item.Owner;
                Assert.True( menu.Visible );
                Assert.True( menu.FloatingForm.Visible );
                Rig.Click( menu, Rig.Center( item.Bounds ) );
                Assert.Equal( 1, opened );
                // A single click on the item runs its command once and also hides the menu's
                // window.
                Assert.False( menu.FloatingForm.Visible );
            }
        }

        /// <summary>
        /// Hands the application's message filters a key press (WM_KEYDOWN) while Ctrl is held in
        /// Mono's keyboard state, which Control.ModifierKeys reads.
        /// </summary>
        static bool PressWithControl( Keys key ) {
            // no key is held yet; asking also starts the display driver that holds the state
            Assert.Equal( Keys.None, Control.ModifierKeys );
            // GetType and GetField return null when the X11 driver's type or field is absent, so
            // the chained calls then throw NullReferenceException.
            Assembly forms = typeof( Control ).Assembly;
            object keyboard = forms.GetType( "System.Windows.Forms.XplatUIX11" )
                .GetField( "Keyboard", BindingFlags.Static | BindingFlags.NonPublic ).GetValue( null );
            byte[] state = (byte[])keyboard.GetType()
                .GetField( "key_state_table", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( keyboard );
            // The state table is indexed by virtual-key code, so Keys.ControlKey marks Ctrl as
            // held.
            state[(int)Keys.ControlKey] = 0x80;
            try {
                // With a zero window handle the message reaches no window; only the message
                // filters see it.
                Message down = Message.Create( IntPtr.Zero, 0x100, (IntPtr)(int)key, IntPtr.Zero );
                // The result is true only when some filter handled the message, which J9 asserts.
                return Application.FilterMessage( ref down );
            } finally {
                // Ctrl is released in finally, so later ModifierKeys reads are clean even if a
                // filter throws.
                state[(int)Keys.ControlKey] = 0;
            }
        }

        [Fact]
        public void J9_shortcuts() {
            using( ButtonCommand save = new ButtonCommand() ) {
                int saved = 0;
                save.Click += delegate { saved++; };
                save.Shortcut = Keys.Control | Keys.S;
                Assert.True( PressWithControl( Keys.S ) );
                Assert.Equal( 1, saved );
                // A shortcut without a modifier is rejected, and the next line checks that the
                // earlier shortcut is kept.
                Assert.Throws<ArgumentException>( () => save.Shortcut = Keys.S );
                Assert.Equal( Keys.Control | Keys.S, save.Shortcut );
            }
        }
    }
}
