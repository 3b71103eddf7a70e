namespace DockingFrames {
	/// <summary>
	/// tells what a press of the mouse on a frame starts, see <see cref="M:DockingFrames.Frame.GetDragCode"/>
	/// </summary>
	public enum DragCode {
		/// <summary>
		/// nothing is dragged
		/// </summary>
		None,
		/// <summary>
		/// the frame is moved
		/// </summary>
		Move
	}
}
