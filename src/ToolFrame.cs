using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DockingFrames.Design;

namespace DockingFrames {
	/// <summary>
	/// A Frame designed to display tool frames in a DockManager environment
	/// </summary>
	[Designer(typeof(FrameDesigner))]
	[Designer(typeof(ToolFrameDocumentDesigner), typeof(System.ComponentModel.Design.IRootDesigner))]
	[ToolboxItem(true)]
	public class ToolFrame:DockingFrame {
		/// <summary>
		/// Create a new instance
		/// </summary>
		public ToolFrame() {
			// A tool frame's caption is 19 pixels high.
			CaptionHeight = 19;
			BackColor = SystemColors.Control;
		}

		/// <summary>
		/// This methods adds two new CaptionControls: a CaptionLabel and a ToolCloseButton
		/// </summary>
		/// <param name="list">List to which all new captioncontrols should be added to</param>
		protected override void OnAddCaptionButtons(List<DockingFrame.CaptionControl> list) {
			// The label is added first and stretches to fill the caption, so the close button
			// keeps its own space.
			list.Add(new CaptionLabel(this));
			list.Add(new ToolCloseButton(this));
		}

		/// <summary>
		/// Accepts only left and right as dock modes
		/// </summary>
		/// <param name="dock">DockStyle to check</param>
		/// <returns>true if the dock mode is left or right, else false</returns>
		public override bool GetDockAccepted(DockStyle dock) {
			// Top, bottom, fill and none are all refused.
			return dock == DockStyle.Left || dock == DockStyle.Right;
		}

		/// <summary>
		/// Gets or sets the background color of the frame
		/// </summary>
		[DefaultValue(typeof(Color), "Control")]
		public override Color BackColor {
			get {
				return base.BackColor;
			}
			set {
				base.BackColor = value;
			}
		}

		/// <summary>
		/// The CaptionClose button of a ToolFrame
		/// </summary>
		class ToolCloseButton:CloseButton {
			/// <summary>
			/// Create a new instance
			/// </summary>
			/// <param name="owner">frame owning this button</param>
			public ToolCloseButton(ToolFrame owner) : base(owner) {
			}
	
			/// <summary>
			/// Paints the caption button on the given graphics
			/// </summary>
			/// <param name="e">PaintEventArgs containing the graphics to be painted on</param>
			public override void Paint(PaintEventArgs e) {
				// The last argument true is passed to both background and glyph drawing, as it is
				// to the caption text.
				DockManager.DefaultRenderer.DrawCaptionButtonBackground(e, ClientRectangle, State, true);
				DockManager.DefaultRenderer.DrawCaptionButtonGlyph(e, ClientRectangle, State, CaptionButtonType.Close, true);
			}
		}

		/// <summary>
		/// CaptionLabel of a ToolFrame
		/// </summary>
		class CaptionLabel:CaptionControl {
			/// <summary>
			/// Create a new instance
			/// </summary>
			/// <param name="owner">Frame owning this label</param>
			public CaptionLabel(ToolFrame owner) : base(owner) {
			}

			/// <summary>
			/// Paint the labels text on the graphics
			/// </summary>
			/// <param name="e">PaintEventArgs containing the graphics to paint on</param>
			public override void Paint(PaintEventArgs e) {
				// The caption shows the owning frame's Text.
				DockManager.DefaultRenderer.DrawCaptionText(e, ClientRectangle, Owner.Text, true);
			}
	
			/// <summary>
			/// Get the alignment which describes how the space is filled.
			/// This class returns Stretch so this caption label will fill all the space
			/// </summary>
			/// <returns>Stretch</returns>
			public override Alignment GetAlignment() {
				// Stretch makes the label take all caption space left over by the other caption
				// controls.
				return Alignment.Stretch;
			}
		}
	}
}
