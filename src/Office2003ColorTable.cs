/*
 * Declares, as abstract read-only properties, each color used to paint captions and their buttons,
 * frames, docking areas, toolbars, button states, extension buttons, drop-downs, separators and
 * menus. A concrete subclass supplies every value, and this class holds no state of its own, so
 * one color scheme differs from another only by its subclass.
 */
using System.Drawing;

namespace DockingFrames{
	/// <summary>
	/// Contains color information for painting all tabbed docking areas.
	/// </summary>
	public abstract class Office2003ColorTable{
		public abstract Color ControlBorder { get; }
		public abstract Color CaptionStrokeLight { get; }
		public abstract Color CaptionStrokeDark { get; }
		public abstract Color CaptionFontTitle { get; }
		public abstract Color CaptionButtonBackground { get; }
		public abstract Color CaptionButtonBackGroundPushed { get; }
		public abstract Color FrameBorder { get; }
		public abstract Color FrameBackground { get; }
		public abstract Color FrameBorderBackground { get; }
		public abstract Color DockingAreaBackgroundA { get; }
		public abstract Color DockingAreaBackGroundB { get; }
		public abstract Color ToolBarBackgroundA { get; }
		public abstract Color ToolBarBackgroundB { get; }
		public abstract Color ToolBarBackgroundC { get; }
		/// <summary>
		/// Hovered, selected and pushed buttons each get a pair of colors marked A and B, while a
		/// pushed caption button has a single color.
		/// </summary>
		public abstract Color ButtonBackgroundHoveredA { get; }
		public abstract Color ButtonBackgroundHoveredB { get; }
		public abstract Color ButtonBackgroundSelectedA { get; }
		public abstract Color ButtonBackgroundSelectedB { get; }
		public abstract Color ButtonBackgroundPushedA { get; }
		public abstract Color ButtonBackgroundPushedB { get; }
		public abstract Color ExtensionButtonBackgroundA { get; }
		public abstract Color ExtensionButtonBackgroundB { get; }
		public abstract Color DropDownBackgroundA { get; }
		public abstract Color DropDownBackgroundB { get; }
		public abstract Color SeparatorA { get; }
		public abstract Color SeparatorB { get; }
		public abstract Color MenuBackground { get; }
	}
}
