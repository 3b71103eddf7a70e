namespace DockingFrames
{
    /// <summary>
    /// Base interface for <see cref="ToolBarSpanControl">span controls</see> (lines, empty space).
    /// </summary>
    public interface IToolBarSpanControl
    {

        /// <summary>
        /// Indicates whether span control is performing stretching (glue) or not.
        /// </summary>
        bool Stretch { get; }
    }
}
