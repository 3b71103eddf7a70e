using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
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
            // a frame follows a drag through the pointer itself
            if( handler == "OnMouseMove" && button != MouseButtons.None )
                Cursor.Position = control.PointToScreen( p );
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

        [DllImport( "libX11.so.6" )]
        static extern IntPtr XOpenDisplay( IntPtr name );
        [DllImport( "libX11.so.6" )]
        static extern int XFlush( IntPtr display );
        [DllImport( "libXtst.so.6" )]
        static extern int XTestFakeMotionEvent( IntPtr display, int screen, int x, int y, IntPtr delay );
        [DllImport( "libXtst.so.6" )]
        static extern int XTestFakeButtonEvent( IntPtr display, uint button, bool press, IntPtr delay );
        static IntPtr __display;

        /// <summary>
        /// Moves the pointer of the X server to a point of the screen, with the left button pressed
        /// or released there when <paramref name="press"/> is given, as a user's hand does.
        /// </summary>
        public static void Pointer( Point p, bool? press = null ) {
            if( __display == IntPtr.Zero )
                __display = XOpenDisplay( IntPtr.Zero );
            XTestFakeMotionEvent( __display, -1, p.X, p.Y, IntPtr.Zero );
            if( press.HasValue )
                XTestFakeButtonEvent( __display, 1, press.Value, IntPtr.Zero );
            XFlush( __display );
        }

        /// <summary>
        /// Runs the message loop until the condition holds, for two seconds at the most.
        /// </summary>
        public static bool Until( Func<bool> condition ) {
            for( DateTime end = DateTime.Now.AddSeconds( 2 ); !condition() && DateTime.Now < end; ) {
                Thread.Sleep( 10 );
                Application.DoEvents();
            }
            return condition();
        }
    }
}
