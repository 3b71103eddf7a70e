using System.Drawing;

namespace DockingFrames {
	/// <summary>
	/// Used to simulate the luna style color table
	/// </summary>
	public class LunaColorTable : Office2003ColorTable {

		/// <summary>
		/// The color of control border
		/// </summary>
		public override Color ControlBorder { get { return Color.FromArgb(0, 0, 128);} }

		/// <summary>
		/// The background color of a frame
		/// </summary>
		public override Color FrameBackground { get { return Color.FromArgb(221, 236, 254);} }

		/// <summary>
		/// The background color of a caption button
		/// </summary>
		public override Color CaptionButtonBackground { get { return Color.FromArgb(255, 238, 194);} }

		/// <summary>
		/// The pushed background color of a caption button
		/// </summary>
		public override Color CaptionButtonBackGroundPushed { get { return Color.FromArgb(254, 128, 62);} }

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
		public override Color CaptionFontTitle { get { return Color.FromArgb(42, 102, 201); } }

		/// <summary>
		/// The docking area first border line color
		/// </summary>
		public override Color DockingAreaBackgroundA { get { return Color.FromArgb(158, 190, 245); } }

		/// <summary>
		/// The docking area background
		/// </summary>
		public override Color DockingAreaBackGroundB { get { return Color.FromArgb(195, 218, 249); } }

		/// <summary>
		/// Frame border main color
		/// </summary>
		public override Color FrameBorderBackground { get { return Color.FromArgb(42, 102, 201); } }

		/// <summary>
		/// Frame border color
		/// </summary>
		public override Color FrameBorder { get { return Color.FromArgb(185, 212, 249); } }

		/// <summary>
		/// Toolbar background
		/// </summary>
		public override Color ToolBarBackgroundA { get { return Color.FromArgb(221, 236, 254); } }

		/// <summary>
		/// Toolbar background first color
		/// </summary>
		public override Color ToolBarBackgroundB { get { return Color.FromArgb(129, 169, 226); } }

		/// <summary>
		/// Toolbar background second color
		/// </summary>
		public override Color ToolBarBackgroundC { get { return Color.FromArgb(76, 124, 204); } }

		/// <summary>
		/// Toolbar button background when the mouse is hovered
		/// </summary>
		public override Color ButtonBackgroundHoveredA { get { return Color.FromArgb(255, 248, 211); } }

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
		public override Color ButtonBackgroundPushedA { get { return Color.FromArgb(254, 149, 82); } }

		/// <summary>
		/// Toolbar button background when the button is pushed
		/// </summary>
		public override Color ButtonBackgroundPushedB { get { return Color.FromArgb(255, 217, 149); } }

		/// <summary>
		/// Toolbar extension button background when the button is not hovered
		/// </summary>
		public override Color ExtensionButtonBackgroundA { get { return Color.FromArgb(117, 166, 241); } }

		/// <summary>
		/// Toolbar extension button background when the button is not hovered
		/// </summary>
		public override Color ExtensionButtonBackgroundB { get { return Color.FromArgb(0, 53, 145); } }

		/// <summary>
		/// Toolbar drop down button background
		/// </summary>
		public override Color DropDownBackgroundA { get { return Color.FromArgb(227, 239, 255); } }

		/// <summary>
		/// Toolbar drop down button background
		/// </summary>
		public override Color DropDownBackgroundB { get { return Color.FromArgb(132, 171, 226); } }

		/// <summary>
		/// Toolbar separation bar color
		/// </summary>
		public override Color SeparatorA { get { return Color.FromArgb(241, 249, 255); } }

		/// <summary>
		/// Toolbar separation bar color
		/// </summary>
		public override Color SeparatorB { get { return Color.FromArgb(59, 97, 156); } }

		/// <summary>
		/// Menu bar background
		/// </summary>
		public override Color MenuBackground { get { return Color.FromArgb(246, 246, 246); } }

	}
}
