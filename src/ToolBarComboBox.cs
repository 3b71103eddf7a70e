using System.Windows.Forms;

namespace DockingFrames {
    /// <summary>
    /// This is a <see cref="ComboBox"/> fitting to a <see cref="ToolBarControl"/>
    /// </summary>
    public class ToolBarComboBox : ToolBarComboBoxBase<ComboBox> {
        /// <summary>
        /// All combo box behaviour comes from the generic base; this type only fixes the hosted
        /// control to ComboBox.
        /// </summary>
        public ToolBarComboBox() : base() {}
    }
}
