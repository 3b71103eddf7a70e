using System.Drawing;
using System.Windows.Forms;

namespace DockingFrames{
    /// <summary>
    /// Represents a window containing a <see cref="IToolBar"/>.
    /// </summary>
    public interface IFrame{
        /// <summary>
        /// Gets the form owning this frame.
        /// </summary>
        Form OwnerForm { get;}
        
        /// <summary>
        /// Returns a point relative to the client area of this window.
        /// </summary>
        /// <param name="client">A point in client coordinates.</param>
        /// <returns>The same point in the client are of the internal window.</returns>
        Point PointToCore( Point client );
        
        /// <summary>
        /// Performs the opposite operation as <see cref="PointToCore"/>.
        /// </summary>
        /// <param name="core">A point in client coordinates of the internal window.</param>
        /// <returns>The same point in the client coordinates of this window.</returns>
        Point PointFromCore( Point core );
        
        /// <summary>
        /// Converts a coordinate to screen coordinates
        /// </summary>
        /// <param name="point">The point relative to this frame, cannot be <c>null</c>.</param>
        /// <returns>The point in screen coordinates, not <c>null</c>.</returns>
        Point PointToScreen( Point point );

        /// <summary>
        /// Converts a coordinate to client coordinates of this window.
        /// </summary>
        /// <param name="point">The point relative to the desktop, cannot be <c>null</c>.</param>
        /// <returns>The point in client coordinates, not <c>null</c>.</returns>
        Point PointToClient( Point point );

        /// <summary>
        /// true, if the frame is floating around
        /// </summary>
        bool IsFloating { get;}
        
        /// <summary>
        /// Whether a handle exists for this <see cref="IFrame"/> or not.
        /// </summary>
        bool IsHandleCreated { get;}

        /// <summary>
        /// The bounds of the internal client area of this window.
        /// </summary>
        Rectangle CoreRectangle{ get;}

        /// <summary>
        /// Creates a new graphics handle for this window, this graphics handle spans the whole window, not only its client area.
        /// </summary>
        Graphics CreateGraphics();
        
        /// <summary>
        /// Invalidates the whole window, causing repaint.
        /// </summary>
        void Refresh();
        
        /// <summary>
        /// Invalidates the specified area of this window, causing repaint.
        /// </summary>
        /// <param name="bounds">The area to invalidate, not <c>null</c>.</param>
        void Refresh( Rectangle bounds );
    }
}
