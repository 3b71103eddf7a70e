namespace DockingFrames
{
    /// <summary>
    /// The type of a button.
    /// </summary>
    public enum CaptionButtonType
    {
        /// <summary>
        /// An empty area.
        /// </summary>
        Empty,

        /// <summary>
        /// Closes a window.
        /// </summary>
        Close,

        /// <summary>
        /// Opens a context menu.
        /// </summary>
        ContextMenu,
        
        /// <summary>
        /// Minimizes a window.
        /// </summary>
        Minimize,

        /// <summary>
        /// Undos a minimization operation.
        /// </summary>
        Restore,
    }
}
