using System.Windows.Forms;

namespace DockingFrames.CommandManager {
    /// <summary>A command that can be triggered by clicking, or by a shortcut</summary>
    public interface IClickCommand {
        /// <summary>Does the actions connected with this command</summary>
        void DoClick();

        /// <summary>The shortcut that triggers this command</summary>
        Keys Shortcut { get; set; }
    }
}
