namespace DockingFrames
{
    /// <summary>
    /// Describes the appropiate layout for <see cref="IToolBar"/>
    /// </summary>
    public enum Placement
    {
        /// <summary>
        /// <see cref="IToolBar"/> is a toolbar
        /// </summary>
        ToolBar,
        
        /// <summary>
        /// <see cref="IToolBar"/> is a menu
        /// </summary>
        Menu,
        
        /// <summary>
        /// <see cref="IToolBar"/> is a menu bar
        /// </summary>
        MenuBar
    }
}
