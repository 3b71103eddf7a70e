/*
 * Checks that what one class hands on reaches the next. Commands reach drop-downs and menus,
 * overflown items reach the extension button, the close button reaches its area and the manager's
 * float and renderer settings reach frames. A page caption reaches the frame's drop-down, and list
 * box and separator label defaults are covered too. A test typically shows its control in a form
 * through ShowForm, presses or clicks it, then finds the menu that opened with ShownMenu.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DockingFrames;
using DockingFrames.CommandManager;
using Xunit;

namespace DockingFrames.Tests {
    /// <summary>
    /// The parts that are handed on from one class to the next: each test fails when a part is
    /// not joined.
    /// </summary>
    public class PartsTests {
        /// <summary>
        /// The move comes first so the item under the point is entered before the button goes down,
        /// as with a real mouse.
        /// </summary>
        static void Press( Control frame, Point p ) {
            Rig.Mouse( frame, "OnMouseMove", MouseButtons.None, p );
            Rig.Mouse( frame, "OnMouseDown", MouseButtons.Left, p );
        }

        /// <summary>
        /// Looks for a visible FloatingForm whose first control is a Menu and returns that menu, or
        /// null when no such form is open.
        /// </summary>
        static Menu ShownMenu() {
            foreach( Form form in Application.OpenForms )
                if( form is FloatingForm && form.Visible && form.Controls.Count > 0 && form.Controls[0] is Menu )
                    return (Menu)form.Controls[0];
            return null;
        }

        /// <summary>
        /// The caller owns the returned form and must dispose it, which the using blocks do.
        /// </summary>
        static Form ShowForm( Control content ) {
            Form form = new Form();
            form.Size = new Size( 500, 300 );
            form.Controls.Add( content );
            form.Show();
            return form;
        }

        [Fact]
        public void J7_drop_down_of_a_shared_command_lists_its_commands() {
            GroupCommand group = new GroupCommand();
            group.Commands.Add( new ButtonCommand() );
            group.Commands.Add( new ButtonCommand() );
            ToolBar bar = new ToolBar();
            // The group's instance is expected to be a drop-down button; pressing it should open a
            // menu with one entry per command, two here.
            ToolBarDropDownButton drop = (ToolBarDropDownButton)group.CreateInstance();
            bar.ToolBarControls.Add( drop );
            using( ShowForm( bar ) ) {
                Press( bar, Rig.Center( drop.Bounds ) );
                Menu menu = ShownMenu();
                Assert.NotNull( menu );
                Assert.Equal( 2, menu.ToolBarControls.Count );
                menu.Hide();
            }
        }

        [Fact]
        public void J6_extension_button_lists_the_overflown_commands() {
            ToolBar bar = new ToolBar();
            // Ten buttons and a separator in a top area; narrowing the form to 150 and laying out
            // again pushes some buttons into overflow.
            for( int i = 0; i < 10; i++ )
                bar.ToolBarControls.Add( new ToolBarButton() );
            bar.ToolBarControls.Add( new ToolBarSeparator() );
            DockingArea area = new DockingArea();
            area.Dock = DockStyle.Top;
            area.Controls.Add( bar );
            using( Form form = ShowForm( area ) ) {
                form.Width = 150;
                area.PerformLayout();
                // Only overflown buttons are counted, and the menu must hold exactly that many
                // entries.
                int overflown = 0;
                foreach( ToolBarControl ctl in bar.ToolBarControls )
                    if( ctl.Overflown && ctl is ToolBarButton )
                        overflown++;
                Assert.True( overflown > 0 );
                Rectangle core = bar.CoreRectangle;
                // The click lands 6 pixels in from the core's right edge at half its height, where
                // the extension button is expected.
                Rig.Click( bar, new Point( core.Right - 6, core.Y + core.Height / 2 ) );
                Menu menu = ShownMenu();
                Assert.NotNull( menu );
                Assert.Equal( overflown, menu.ToolBarControls.Count );
                menu.Hide();
            }
        }

        [Fact]
        public void J11_close_button_hides_the_frame_and_frees_its_line() {
            ToolFrame frame = new ToolFrame();
            frame.Size = new Size( 150, 200 );
            DockingArea area = new DockingArea();
            area.Dock = DockStyle.Left;
            area.Controls.Add( frame );
            using( ShowForm( area ) ) {
                // The 150 wide frame makes the left area wider than 100 at first; after the close
                // button it is expected to shrink below 100.
                Assert.True( area.Width > 100 );
                // The point is 8 pixels in from the core's right edge and half a caption height
                // above the core, so it falls in the caption.
                Rig.Click( frame, frame.PointToCore( new Point( frame.CoreSize.Width - 8, -1 - frame.CaptionHeight / 2 ) ) );
                Assert.False( frame.Visible );
                Assert.True( area.Width < 100 );
            }
        }

        [Fact]
        public void J4_floating_frames_hide_while_the_manager_hides_floats() {
            DockManager manager = new DockManager();
            ToolBar bar = new ToolBar();
            using( Form form = new Form() ) {
                form.Show();
                manager.OwnerForm = form;
                // With an owner form but no area, the added bar floats and its floating form is
                // shown.
                manager.DockingFrames.Add( bar );
                Assert.True( bar.IsFloating );
                Assert.True( bar.FloatingForm.Visible );
                // Turning HideFloats on hides the floating form, and turning it off shows it
                // again.
                manager.HideFloats = true;
                Assert.False( bar.FloatingForm.Visible );
                manager.HideFloats = false;
                Assert.True( bar.FloatingForm.Visible );
                bar.Dispose();
            }
        }

        [Fact]
        public void J10_new_caption_of_a_page_reaches_the_frame() {
            UserFrame frame = new UserFrame();
            UserFramePage page = new UserFramePage();
            frame.Controls.Add( page );
            page.Caption = "Notes";
            // _drop is a private field read by reflection; its Text must hold the caption set
            // after the page was added.
            object drop = typeof( UserFrame ).GetField( "_drop", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( frame );
            Assert.Equal( "Notes", drop.GetType().GetProperty( "Text" ).GetValue( drop, null ) );
            frame.Dispose();
        }

        [Fact]
        public void J8_menu_shows_at_a_point_of_the_given_form() {
            Menu menu = new Menu();
            menu.ToolBarControls.Add( new ToolBarButton() );
            using( Form form = new Form() ) {
                form.Show();
                // Showing at a point of the form makes that form the menu's OwnerForm.
                menu.Show( form, new Point( 40, 40 ) );
                Assert.True( menu.Visible );
                Assert.Same( form, menu.OwnerForm );
                menu.Hide();
            }
            menu.Dispose();
        }

        [Fact]
        public void J8_a_click_on_a_shared_drop_down_keeps_its_menu_open() {
            GroupCommand group = new GroupCommand();
            group.Commands.Add( new ButtonCommand() );
            Menu menu = new Menu();
            ToolBarControl drop = group.CreateInstance();
            menu.ToolBarControls.Add( drop );
            using( Form form = new Form() ) {
                form.Show();
                menu.Show( form, new Point( 40, 40 ) );
                // Clicking the shared drop-down inside a menu leaves the menu visible.
                Rig.Click( menu, Rig.Center( drop.Bounds ) );
                Assert.True( menu.Visible );
                menu.Hide();
            }
            menu.Dispose();
        }

        /// <summary>
        /// Renders a bar with one button docked at the top of a shown form and returns the pixel in
        /// the middle of the bar, 2 pixels down, as a sample of how the renderer paints it.
        /// </summary>
        static Color PaintedBar() {
            ToolBar bar = new ToolBar();
            bar.ToolBarControls.Add( new ToolBarButton() );
            DockingArea area = new DockingArea();
            area.Dock = DockStyle.Top;
            area.Controls.Add( bar );
            using( ShowForm( area ) )
            using( Bitmap bmp = new Bitmap( bar.Width, bar.Height ) ) {
                bar.DrawToBitmap( bmp, new Rectangle( Point.Empty, bar.Size ) );
                return bmp.GetPixel( bar.Width / 2, 2 );
            }
        }

        [Fact]
        public void J12_the_default_renderer_can_be_set_and_reset() {
            // The first sample uses the default renderer; setting a renderer with the Luna color
            // table must change it, and setting null must bring back the first color.
            Color silver = PaintedBar();
            DockManager.DefaultRenderer = new Office2003Renderer( new LunaColorTable() );
            try {
                Assert.NotEqual( silver, PaintedBar() );
            } finally {
                // The static renderer is reset even when the assertion fails, so later renderings
                // go back to the default.
                DockManager.DefaultRenderer = null;
            }
            Assert.Equal( silver, PaintedBar() );
        }

        class ListBoxProbe : ListBox<string> {
            /// <summary>
            /// Draws one item into a white 60 by 20 bitmap and counts the dark pixels in the last
            /// column, at x 59.
            /// </summary>
            public int Drawn( DrawItemState state ) {
                Items.Add( "line" );
                using( Bitmap bmp = new Bitmap( 60, 20 ) )
                using( Graphics gr = Graphics.FromImage( bmp ) ) {
                    gr.Clear( Color.White );
                    OnDrawItem( new DrawItemEventArgs( gr, Font, new Rectangle( 0, 0, 60, 20 ), 0, state ) );
                    int dark = 0;
                    for( int y = 0; y < 20; y++ )
                        if( bmp.GetPixel( 59, y ).GetBrightness() < 0.5f )
                            dark++;
                    return dark;
                }
            }
        }

        [Fact]
        public void J13_list_box_marks_the_selected_row() {
            // An unselected row leaves that column white, while a selected row marks it.
            Assert.Equal( 0, new ListBoxProbe().Drawn( DrawItemState.Default ) );
            Assert.True( new ListBoxProbe().Drawn( DrawItemState.Selected ) > 0 );
        }

        [Fact]
        public void J13_separator_label_starts_at_its_default_values() {
            // A fresh label has nothing to serialize for TextAlignment or Font, so both start at
            // their default values.
            SeparatorLabel label = new SeparatorLabel();
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( label );
            Assert.False( properties["TextAlignment"].ShouldSerializeValue( label ) );
            Assert.False( properties["Font"].ShouldSerializeValue( label ) );
        }
    }
}
