using System;
using System.Drawing;

namespace DockingFrames
{
    /// <summary>
    /// An element of a <see cref="IToolBar"/>.
    /// </summary>
    public interface IToolBarControl
    {
        /// <summary>
		/// Bounds of the element, containing location and size.
		/// </summary>
        Rectangle Bounds{ get; }
        
        /// <summary>
        /// Whether this <see cref="IToolBarControl"/> is visible or not
        /// </summary>
        bool Visible{ get; }

        /// <summary>
		/// Whether this element in the overflow area.
		/// </summary>
        bool Overflown { get; }
     
        /// <summary>
        /// Called in the layout process to get the size of this element, given a maximum size.
        /// </summary>
        /// <param name="proposedSize">The maximum size to use, not <c>null</c>.</param>
        /// <returns>The preferred size of this element, not <c>null</c>.</returns>
        Size GetPreferredSize(Size proposedSize);
        
        /// <summary>
        /// Sets the location and size of this element.
        /// </summary>
        /// <param name="newbounds">The location and size of this element, not <c>null</c>.</param>
        void SetBounds( Rectangle newbounds );
        
        /// <summary>
        /// Called during the layout process. Sets whether this element should be overflown, or not. 
        /// The default value is <c>false</c>.
        /// </summary>
        /// <param name="value">Whether this element is overflown.</param>
        void SetOverflown( bool value );

        /// <summary>
        /// Called when the visible state of the <see cref="IToolBar"/> this element is associated with, has changed.
        /// </summary>
        /// <param name="e">Information about the event, not <c>null</c>.</param>
        void OwnerVisibleChanged( EventArgs e );
    }
}
