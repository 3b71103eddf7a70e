using System;
using System.Drawing;
using System.Windows.Forms;

namespace DockingFrames{
	/// <summary>
	/// Represents an element of a <see cref="IToolBar"/> that can be clicked or hovered.
	/// </summary>
	public interface IMouseTarget{
	    /// <summary>
	    /// The size and location of this target, given in screen coordinates.
	    /// </summary>
		Rectangle Bounds{ get; }
		
		/// <summary>
		/// <c>true</c> if this target is currently visible, <c>false</c> if it should be ignored.
		/// </summary>
		bool Visible{ get; }
		
		/// <summary>
		/// <c>true</c> if this target is enabled and should be returned when the user moves the mouse or clicks it,
		/// <c>false</c> if this target should be ignored.
		/// </summary>
		bool Enabled{ get; }
		
		/// <summary>
		/// <c>true</c> if this target is in the overflow area.
		/// </summary>
		bool Overflown { get; }

		/// <summary>
		/// Called after the <see cref="IToolBar"/> was drawn, allowes this target to draw itself as well.
		/// </summary>
		/// <param name="e">Information about the event, not <c>null</c>.</param>
		void Paint( PaintEventArgs e );
		
		/// <summary>
		/// Called when the mouse was clicked.
		/// </summary>
		/// <param name="e">Information about the event, not <c>null</c>.</param>
		void MouseDown(MouseEventArgs e);

		/// <summary>
		/// Called when the mouse was moved while hovering this target.
		/// </summary>
		/// <param name="e">Information about the event, not <c>null</c>.</param>
		void MouseMove(MouseEventArgs e);

		/// <summary>
		/// Called when the mouse was released.
		/// </summary>
		/// <param name="e">Information about the event, not <c>null</c>.</param>
		void MouseUp(MouseEventArgs e);

    	/// <summary>
    	/// Called when the mouse enters this target.
    	/// </summary>
    	/// <param name="e">Information about the event, not <c>null</c>.</param>
		void MouseEnter(EventArgs e);
		
		/// <summary>
		/// Called when the user is hovering this target for a while.
		/// </summary>
		/// <param name="e">Information about the event, not <c>null</c></param>
		void MouseHover(EventArgs e);

    	/// <summary>
    	/// Called when the mouse leaves this target.
    	/// </summary>
    	/// <param name="e">Information about the event, not <c>null</c></param>
		void MouseLeave(EventArgs e);

    	/// <summary>
    	/// Called when the user typed TAB while this target is active. This target should focus the next unit.
    	/// </summary>
		void FocusNext();
	}
}
