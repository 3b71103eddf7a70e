using System;
using System.Windows.Forms;

namespace DockingFrames.Example {
    /// <summary>
    /// Starts the example window, or with <c>--design</c> the designers' window.
    /// </summary>
    static class Program {
        [STAThread]
        static void Main( string[] args ) {
            Application.Run( Array.IndexOf( args, "--design" ) >= 0 ? (Form)new DesignWindow() : new ExampleForm() );
        }
    }
}
