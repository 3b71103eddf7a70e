using System.Drawing;
using System.Windows.Forms;

namespace DockingFrames{
	/// <summary>
	/// A container that can hold a list of <see cref="ToolBarCommandControl">ToolBarCommandControl</see>.
	/// </summary>
	public interface IToolBar : IFrame{
	    /// <summary>
	    /// The collection of items in this container.
	    /// </summary>
		ToolBar.ToolBarControlCollection ToolBarControls{ get; }
		
		/// <summary>
		/// Layout space which is occupied by this container, and should not be used by 
		/// its elements.
		/// </summary>
		Padding ContentPadding{ get; }
		
		/// <summary>
		/// The placement of this container.
		/// </summary>
		Placement ControlPlacement{ get; }
		
		/// <summary>
		/// The maximum size of a single <see cref="ToolBarCommandControl"/>.
		/// </summary>
		Size ButtonConstraints { get; }
		
		/// <summary>
		/// The amount of size that is used by non-control elements of this <see cref="IToolBar"/>. 
		/// That size will be included when the bounds of this <see cref="IToolBar"/> is set.
		/// </summary>
		Size EmptySize { get; }
		
		/// <summary>
		/// <c>false</c> if this <see cref="IToolBar"/> is oriented horizontal, otherwise <c>true</c>.
		/// </summary>
		bool Vertical { get; }
		
		/// <summary>
		/// The number of lines or rows this <see cref="IToolBar"/> occupies.
		/// </summary>
		int Lines { get; }
		
		/// <summary>
		/// Recalculate this <see cref="IToolBar"/> and its elements, and if necessary process overflow.
		/// </summary>
		void PerformLayout();
		
		/// <summary>
		/// Recalculate the overflow.
		/// </summary>
		void AdjustLayout();
		
		/// <summary>
		/// Whether this toolbar is visible or not.
		/// </summary>
		bool Visible { get; }

		/// <summary>
		/// Sets the <see cref="ToolTip">text</see> associated with the specified <see cref="ToolBarCommandControl">control</see>.
		/// </summary>
		/// <param name="ctl">The <see cref="ToolBarCommandControl"/> to set the text for.</param>
		void SetToolTip( ToolBarCommandControl ctl );

		/// <summary>
		/// Removes the association between the <see cref="ToolTip">text</see> specified with the specified <see cref="ToolBarCommandControl">control</see>.
		/// </summary>
		/// <param name="ctl">The <see cref="ToolBarCommandControl"/> whose <see cref="ToolTip">text</see> need to be removed.</param>
		void ResetToolTip( ToolBarCommandControl ctl );
	}
}
