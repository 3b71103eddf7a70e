using System.Drawing;
using System.Windows.Forms;
using DockingFrames;
using Xunit;

namespace DockingFrames.Tests {
    public class DockingTests {
        [Fact]
        public void J2_docking() {
            using( Form form = new Form() ) {
                form.Size = new Size( 600, 400 );
                DockManager manager = new DockManager();
                manager.OwnerForm = form;
                DockingArea top = new DockingArea();
                top.Dock = DockStyle.Top;
                top.Guid = "top";
                form.Controls.Add( top );
                top.DockManager = manager;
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
