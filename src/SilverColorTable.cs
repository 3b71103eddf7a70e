using System.Drawing;

namespace DockingFrames {
	/// <summary>
	/// Used to simulate the silver style color table.
	/// </summary>
	public class SilverColorTable : Office2003ColorTable {

		/// <summary>
		/// Color of control border
		/// </summary>
		public override Color ControlBorder { get { return Color.FromArgb(75, 75, 111); } }

		/// <summary>
		/// Default frame background color
		/// </summary>
		public override Color FrameBackground { get { return Color.FromArgb(238, 238, 244); } }

		/// <summary>
		/// The background color of a caption button
		/// </summary>
		public override Color CaptionButtonBackground { get { return Color.FromArgb(255, 238, 194); } }

		/// <summary>
		/// The pushed background color of a caption button
		/// </summary>
		public override Color CaptionButtonBackGroundPushed { get { return Color.FromArgb(254, 128, 62); } }

		/// <summary>
		/// Caption stroke light color
		/// </summary>
		public override Color CaptionStrokeLight { get { return Color.White; } }

		/// <summary>
		/// Caption stroke dark color
		/// </summary>
		public override Color CaptionStrokeDark { get { return Color.Black; } }

		/// <summary>
		/// Caption font
		/// </summary>
		public override Color CaptionFontTitle { get { return Color.FromArgb(122, 121, 153); } }

		/// <summary>
		/// The docking area first border line color
		/// </summary>
		public override Color DockingAreaBackgroundA { get { return Color.FromArgb(215, 215, 229); } }

		/// <summary>
		/// The docking area background
		/// </summary>
		public override Color DockingAreaBackGroundB { get { return Color.FromArgb(243, 243, 247); } }

		/// <summary>
		/// Frame border main color
		/// </summary>
		public override Color FrameBorderBackground { get { return Color.FromArgb(122, 121, 153); } }

		/// <summary>
		/// Frame border color
		/// </summary>
		public override Color FrameBorder { get { return Color.FromArgb(219, 218, 228); } }

		/// <summary>
		/// Toolbar background
		/// </summary>
		public override Color ToolBarBackgroundA { get { return Color.FromArgb(243, 242, 249); } }

		/// <summary>
		/// Toolbar background first color
		/// </summary>
		public override Color ToolBarBackgroundB { get { return Color.FromArgb(153, 151, 181); } }

		/// <summary>
		/// Toolbar background second color
		/// </summary>
		public override Color ToolBarBackgroundC { get { return Color.FromArgb(179, 178, 201); } }

		/// <summary>
		/// Toolbar button background when the mouse is hovered
		/// </summary>
		public override Color ButtonBackgroundHoveredA { get { return Color.FromArgb(255, 246, 207); } }

		/// <summary>
		/// Toolbar button background when the mouse is hovered
		/// </summary>
		public override Color ButtonBackgroundHoveredB { get { return Color.FromArgb(255, 193, 118); } }

		/// <summary>
		/// Toolbar button selected background
		/// </summary>
		public override Color ButtonBackgroundSelectedA { get { return Color.FromArgb(255, 213, 140); } }

		/// <summary>
		/// Toolbar button selected background
		/// </summary>
		public override Color ButtonBackgroundSelectedB { get { return Color.FromArgb(255, 173, 85); } }

		/// <summary>
		/// Toolvar button background when the button is pushed
		/// </summary>
		public override Color ButtonBackgroundPushedA { get { return Color.FromArgb(254, 145, 78); } }

		/// <summary>
		/// Toolbar button background when the button is pushed
		/// </summary>
		public override Color ButtonBackgroundPushedB { get { return Color.FromArgb(255, 211, 142); } }

		/// <summary>
		/// Toolbar extension button background when the button is not hovered
		/// </summary>
		public override Color ExtensionButtonBackgroundA { get { return Color.FromArgb(179, 178, 200); } }

		/// <summary>
		/// Toolbar extension button background when the button is not hovered
		/// </summary>
		public override Color ExtensionButtonBackgroundB { get { return Color.FromArgb(118, 116, 146); } }

		/// <summary>
		/// Toolbar drop down button background
		/// </summary>
		public override Color DropDownBackgroundA { get { return Color.FromArgb(232, 233, 241); } }

		/// <summary>
		/// Toolbar drop down button background
		/// </summary>
		public override Color DropDownBackgroundB { get { return Color.FromArgb(180, 179, 200); } }

		/// <summary>
		/// Toolbar separation bar color
		/// </summary>
		public override Color SeparatorA { get { return Color.White; } }

		/// <summary>
		/// Toolbar separation bar color
		/// </summary>
		public override Color SeparatorB { get { return Color.FromArgb(84, 84, 117); } }

		/// <summary>
		/// Menu bar background
		/// </summary>
		public override Color MenuBackground { get { return Color.White; } }
	}
}
