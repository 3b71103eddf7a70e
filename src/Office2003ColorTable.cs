using System.Drawing;

namespace DockingFrames{
	/// <summary>
	/// Contains color information for painting all tabbed docking areas.
	/// </summary>
	public interface Office2003ColorTable{
		/// <summary>
		/// Each property gives one colour used when painting frames, caption buttons, toolbars,
		/// buttons, drop downs and menus.
		/// </summary>
		Color ControlBorder { get; }
		Color CaptionStrokeLight { get; }
		Color CaptionStrokeDark { get; }
		Color CaptionFontTitle { get; }
		Color CaptionButtonBackground { get; }
		Color CaptionButtonBackGroundPushed { get; }
		Color FrameBorder { get; }
		Color FrameBackground { get; }
		Color FrameBorderBackground { get; }
		Color DockingAreaBackgroundA { get; }
		Color DockingAreaBackGroundB { get; }
		/// <summary>
		/// Pairs named A and B, and the A to C group, are the stops of one shaded background.
		/// </summary>
		Color ToolBarBackgroundA { get; }
		Color ToolBarBackgroundB { get; }
		Color ToolBarBackgroundC { get; }
		/// <summary>
		/// Hovered, selected and pushed each have their own pair so every button state can be
		/// painted differently.
		/// </summary>
		Color ButtonBackgroundHoveredA { get; }
		Color ButtonBackgroundHoveredB { get; }
		Color ButtonBackgroundSelectedA { get; }
		Color ButtonBackgroundSelectedB { get; }
		Color ButtonBackgroundPushedA { get; }
		Color ButtonBackgroundPushedB { get; }
		Color ExtensionButtonBackgroundA { get; }
		Color ExtensionButtonBackgroundB { get; }
		Color DropDownBackgroundA { get; }
		Color DropDownBackgroundB { get; }
		Color SeparatorA { get; }
		Color SeparatorB { get; }
		Color MenuBackground{ get; }
	}
}
