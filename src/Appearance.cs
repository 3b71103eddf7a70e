using System;
namespace DockingFrames{
	/// <summary>
	/// Elements of a button.
	/// </summary>
	[Flags()]
	public enum Appearance{
		/// <summary>
		/// Default appearance.
		/// </summary>
		Default=0,
		/// <summary>
		/// Display text only.
		/// </summary>
		Text=1,
		/// <summary>
		/// Display icon only.
		/// </summary>
		Image=2,
		/// <summary>
		/// Display text and icon.
		/// </summary>
		ImageAndText=3,
	}
}
