/*
 * Checks that a bar added to the manager's frames docks into the form's one area, the top area,
 * and that this area grows at least as tall as the bar.
 */
using System.Drawing;
using System.Windows.Forms;
using DockingFrames;
using Xunit;

namespace DockingFrames.Tests {
    public class DockingTests {
        [Fact]
        public void J2_docking() {
            using( Form form = new Form() ) {
                DockManager manager = Rig.Manager( form );
                DockingArea top = Rig.Area( manager, DockStyle.Top, "top" );
                form.Show();
                ToolBar bar = new ToolBar();
                bar.ToolBarControls.Add( new ToolBarButton() );
                manager.DockingFrames.Add( bar );
                Assert.Same( top, bar.Parent );
                Assert.True( top.Height >= bar.Height );
            }
        }
    }
}
