using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
namespace DockingFrames {
    /// <summary>
    /// A toolbar that acts as host for <see cref="FontComboBox"/>
    /// </summary>
    public class ToolBarFontComboBox : ToolBarComboBoxBase<FontComboBox> {
        /// <summary>
        /// Fonts are listed only after the inner control has a handle, because
        /// ListInstalledFontsCore needs one to Invoke back. Each new handle starts a fresh listing.
        /// </summary>
        public ToolBarFontComboBox() {
            Control.HandleCreated += new EventHandler( Control_HandleCreated );
        }

        /// <summary>
        /// Each listing disposes and replaces the earlier Font items.
        /// </summary>
        private void Control_HandleCreated( object sender, EventArgs e ) {
            Control.ListInstalledFonts();
        }

        /// <summary>
        /// Inherited from <see cref="ToolBarComboBoxBase{T}"/>, hidden from the designer
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ComboBox.ObjectCollection Items {
            get {
                return base.Items;
            }
        }

        /// <summary>
        /// Inherited from <see cref="ToolBarComboBoxBase{T}"/>, hidden from the designer
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new string Text {
            get {
                return base.Text;
            }
            set {
                base.Text = value;
            }
        }

        /// <summary>
        /// Inherited from <see cref="ToolBarComboBoxBase{T}"/>, hidden from the designer
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ComboBoxStyle DropDownStyle {
            get {
                return base.DropDownStyle;
            }
            set {
                base.DropDownStyle = value;
            }
        }

        /// <summary>
        /// Inherited from <see cref="ToolBarComboBoxBase{T}"/>, hidden from the designer
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new int SelectedIndex {
            get {
                return base.SelectedIndex;
            }
            set {
                base.SelectedIndex = value;
            }
        }

        /// <summary>
        /// <see cref="FontComboBox.PreferredFontName"/>
        /// </summary>
        [DefaultValue("Arial")]
        public string PreferredFontName {
            get {
                return Control.PreferredFontName;
            }
            set {
                Control.PreferredFontName = value;
            }
        }

        /// <summary>
        /// <see cref="FontComboBox.SelectedFont"/>
        /// </summary>
        public Font SelectedFont {
            get { return Control.SelectedFont; }
        }
    }
}
