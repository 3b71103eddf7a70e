/*
 * Checks controls placed on a plain form without a DockManager. SeparatorLabel draws a line, and
 * FontComboBox is filled from the installed fonts. ListBox<string> is reordered by a drop, and
 * CommandListBox draws a command's image. Pixels are read from bitmaps the controls paint through
 * DrawToBitmap. Mouse and drag events go through protected handlers rather than a real pointer.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DockingFrames;
using DockingFrames.CommandManager;
using Xunit;

namespace DockingFrames.Tests {
    /// <summary>
    /// The controls a program places on its forms without a manager.
    /// </summary>
    public class StandAloneTests {
        /// <summary>
        /// The subclass reaches the protected drag handlers that a test cannot call on
        /// ListBox&lt;string&gt; itself.
        /// </summary>
        class Probe : ListBox<string> {
            public void Drop( Point client ) {
                Point p = PointToScreen( client );
                // The dragged data wraps the selected item with this list as its source. Key state
                // 1 is the left mouse button, and the drop point is given in screen coordinates.
                DragEventArgs e = new DragEventArgs( new DataObject( new DragItemInfo<string>( SelectedItem, this ) ),
                    1, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move );
                // DragOver comes before DragDrop, in the order a real drag raises them.
                OnDragOver( e );
                OnDragDrop( e );
            }
        }

        static Bitmap Draw( Control control ) {
            // The bitmap is cleared to white first, so pixels the control leaves unpainted read
            // white rather than transparent.
            Bitmap bitmap = new Bitmap( control.Width, control.Height );
            using( Graphics g = Graphics.FromImage( bitmap ) )
                g.Clear( Color.White );
            control.DrawToBitmap( bitmap, new Rectangle( Point.Empty, control.Size ) );
            return bitmap;
        }

        [Fact]
        public void J13_stand_alone_controls() {
            using( Form form = new Form() ) {
                SeparatorLabel label = new SeparatorLabel();
                label.Text = "Head";
                label.TextAlignment = ContentAlignment.MiddleLeft;
                label.Size = new Size( 200, 20 );
                FontComboBox fonts = new FontComboBox();
                form.Controls.Add( label );
                form.Controls.Add( fonts );
                form.Show();
                // the line runs right of the text, through its middle
                using( Bitmap bitmap = Draw( label ) ) {
                    // Keeps the last row at x 190 that has the line colour, or -1 if none. The
                    // assert then needs it in rows 5 to 14 of the 20-pixel label.
                    int row = -1;
                    for( int y = 0; y < 20; y++ )
                        if( bitmap.GetPixel( 190, y ).ToArgb() == SystemColors.ControlDark.ToArgb() )
                            row = y;
                    Assert.InRange( row, 5, 14 );
                    // With the text aligned middle left, the line's row at x 0 is covered by text,
                    // not line.
                    Assert.NotEqual( SystemColors.ControlDark.ToArgb(), bitmap.GetPixel( 0, row ).ToArgb() );
                }
                // the installed fonts come in, the preferred one selected
                string preferred = null;
                // Takes the last installed family with a regular style, so the preferred name is
                // one the list can hold.
                using( InstalledFontCollection installed = new InstalledFontCollection() )
                    foreach( FontFamily family in installed.Families )
                        if( family.IsStyleAvailable( FontStyle.Regular ) )
                            preferred = family.Name;
                fonts.PreferredFontName = preferred;
                fonts.ListInstalledFonts();
                Stopwatch wait = Stopwatch.StartNew();
                // Pumps messages until the list has items, for up to ten seconds, before reading
                // the selection.
                while( fonts.Items.Count == 0 && wait.ElapsedMilliseconds < 10000 )
                    Application.DoEvents();
                Assert.Equal( preferred, fonts.SelectedFont.Name );
            }
        }

        [Fact]
        public void J13_stand_alone_lists() {
            using( Form form = new Form() ) {
                Probe list = new Probe();
                list.AllowDrop = true;
                list.Size = new Size( 120, 100 );
                list.Items.AddRange( new[] { "a", "b", "c" } );
                CommandListBox commands = new CommandListBox();
                commands.Size = new Size( 120, 100 );
                ButtonCommand save = new ButtonCommand();
                save.Name = "Save";
                // A plain red 16 by 16 image makes a red pixel in the drawn list come only from
                // the command's image.
                save.Image = new Bitmap( 16, 16 );
                using( Graphics g = Graphics.FromImage( save.Image ) )
                    g.Clear( Color.Red );
                commands.Items.Add( save );
                form.Controls.Add( list );
                form.Controls.Add( commands );
                form.Show();
                // a press selects the row, a drop above the first row moves the item there
                Rig.Mouse( list, "OnMouseDown", MouseButtons.Left, new Point( 10, 1 + 2 * 23 + 5 ) );
                Assert.Equal( "c", list.SelectedItem );
                // The drop at y 3 is above the first row.
                list.Drop( new Point( 10, 3 ) );
                Assert.Equal( "c", list.Items[0] );
                // the selection follows the dragged item, which the source then removes
                Assert.Equal( 3, list.SelectedIndex );
                Assert.Equal( "c", list.SelectedItem );
                // each command shows with its image
                using( Bitmap bitmap = Draw( commands ) )
                    Assert.Equal( Color.Red.ToArgb(), bitmap.GetPixel( 12, 12 ).ToArgb() );
            }
        }
    }
}
