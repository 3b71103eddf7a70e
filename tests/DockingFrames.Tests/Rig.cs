using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DockingFrames;

namespace DockingFrames.Tests {
    /// <summary>
    /// Joins a form, a manager and its areas as a program does, and hands a control the mouse
    /// through its protected handlers.
    /// </summary>
    static class Rig {
        public static DockManager Manager( Form form ) {
            form.Size = new Size( 600, 400 );
            DockManager manager = new DockManager();
            manager.OwnerForm = form;
            return manager;
        }

        public static DockingArea Area( DockManager manager, DockStyle dock, string guid ) {
            DockingArea area = new DockingArea();
            area.Dock = dock;
            area.Guid = guid;
            manager.OwnerForm.Controls.Add( area );
            area.DockManager = manager;
            return area;
        }

        public static void Mouse( Control control, string handler, MouseButtons button, Point p ) {
            typeof( Control ).GetMethod( handler, BindingFlags.Instance | BindingFlags.NonPublic )
                .Invoke( control, new object[] { new MouseEventArgs( button, 1, p.X, p.Y, 0 ) } );
        }

        public static void Click( Control control, Point p ) {
            Mouse( control, "OnMouseMove", MouseButtons.None, p );
            Mouse( control, "OnMouseDown", MouseButtons.Left, p );
            Mouse( control, "OnMouseUp", MouseButtons.Left, p );
        }

        public static Point Center( Rectangle r ) {
            return new Point( r.X + r.Width / 2, r.Y + r.Height / 2 );
        }
    }
}
