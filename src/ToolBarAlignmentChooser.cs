using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DockingFrames{
	/// <summary>
	/// A simple control with only 9 choices. In the graphical user interface (the dll is completely separated from the UI)
	/// there are 8 points and one cross. Every time the user may choose one point or it's cross, whereas the cross means
	/// the center. All 9 possibilities are members of the enumeration <see cref="ContentAlignment"/>.
	/// </summary>
	[DefaultProperty( "Value" ), DefaultEvent( "ValueChanged" )]
	public class ToolBarAlignmentChooser : ToolBarControl {

		/// <summary>The status which was choosen by the user</summary>
		private ContentAlignment _value = ContentAlignment.TopLeft;

		/// <summary>An event because the choosen status changed</summary>
		private EventHandler _valueChanged;

		/// <summary>
		/// Creates a new <see cref="ToolBarAlignmentChooser"/>.
		/// </summary>
		public ToolBarAlignmentChooser() : base() {
		}

		/// <summary>
		/// Paints the point at <code>x</code>, <code>y</code>.
		/// </summary>
		/// <param name="e">holds graphical context information</param>
		/// <param name="x">the x-position</param>
		/// <param name="y">the y-position</param>
		/// <param name="pressed">whether the point is choosen or not</param>
		private void DrawPoint( PaintEventArgs e, int x, int y, bool pressed ){
			if( pressed ){
				// The chosen point takes the renderer's pushed-button look; the others are a white
				// box with a black frame, whose 4-pixel pen rectangle covers the same 5 pixels as
				// the fill.
				DockManager.DefaultRenderer.DrawButton( e, new Rectangle( x-2, y-2, 5, 5 ), ButtonState.Pushed, Vertical );
			}
			else{
				e.Graphics.FillRectangle( Brushes.White, x-2, y-2, 5, 5 );
				e.Graphics.DrawRectangle( Pens.Black, x-2, y-2, 4, 4 );
			}
		}

		/// <summary>
		/// Paints this <see cref="ToolBarAlignmentChooser"/>.
		/// </summary>
		/// <param name="e">holds graphical context information</param>
		protected override void OnPaint( PaintEventArgs e ){
			// Points sit on a grid 7 pixels from the center.
			int x = ClientRectangle.Width / 2;
			int y = ClientRectangle.Height / 2;
			e.Graphics.DrawRectangle( Pens.Gray, x-7, y-7, 14, 14 );

			DrawPoint( e, x - 7, y - 7, Value == ContentAlignment.TopLeft );
			DrawPoint( e, x + 7, y - 7, Value == ContentAlignment.TopRight );
			DrawPoint( e, x + 7, y + 7, Value == ContentAlignment.BottomRight );
			DrawPoint( e, x - 7, y + 7, Value == ContentAlignment.BottomLeft );

			DrawPoint( e, x, y - 7, Value == ContentAlignment.TopCenter );
			DrawPoint( e, x + 7, y, Value == ContentAlignment.MiddleRight );
			DrawPoint( e, x, y + 7, Value == ContentAlignment.BottomCenter );
			DrawPoint( e, x - 7, y, Value == ContentAlignment.MiddleLeft );
			DrawPoint( e, x, y, Value == ContentAlignment.MiddleCenter );
		}

		/// <summary>
		/// Gets the status which matches best with <code>x</code> and <code>y</code>.
		/// </summary>
		/// <param name="x">the x-position</param>
		/// <param name="y">the y-position</param>
		/// <returns>the best matching status</returns>
		private ContentAlignment FromPoint( int x, int y ){
			int cx = ClientRectangle.Width / 2;
			int cy = ClientRectangle.Height / 2;

			// Hit zones are split 4 pixels each side of the center, about halfway to the outer
			// points.
			if( y < cy - 4 ){
				if( x < cx - 4 )
					return ContentAlignment.TopLeft;
				else if( x > cx + 4 )
					return ContentAlignment.TopRight;
				else
					return ContentAlignment.TopCenter;
			}
			else if( y > cy + 4 ){
				if( x < cx - 4 )
					return ContentAlignment.BottomLeft;
				else if( x > cx + 4 )
					return ContentAlignment.BottomRight;
				else
					return ContentAlignment.BottomCenter;
			}
			else{
				if( x < cx - 4 )
					return ContentAlignment.MiddleLeft;
				else if( x > cx + 4 )
					return ContentAlignment.MiddleRight;
				else
					return ContentAlignment.MiddleCenter;
			}
		}

		/// <summary>
		/// Reacts on a mouseclick. This method checks which point has the smallest distance to the mouse,
		/// and changes the status of this control and initiates the event <see cref="ValueChanged"/>.
		/// </summary>
		/// <param name="e">holds mouseposition and buttonstate</param>
		protected override void OnMouseDown( MouseEventArgs e ){
			ContentAlignment pos = FromPoint( e.X, e.Y );
			if( pos != Value ){
				// The field is written directly instead of through Value, so a click raises
				// ValueChanged but setting Value in code never does.
				_value = pos;
				Refresh();
				if( _valueChanged != null )
					_valueChanged( this, e );
			}
		}

		/// <summary>
		/// Gets the preferred size, in this case <see cref="ToolBarControl.DEFAULTSIZE"/>.
		/// </summary>
		public override Size GetPreferredSize( Size constraint ){
			// The preferred size is always DEFAULTSIZE, even if Size was changed, because the
			// paint geometry is built for that size.
			return DEFAULTSIZE;
		}

		/// <summary>
		/// Gets or sets the status of this control. Initiates a graphical refresh.
		/// </summary>
		[DefaultValue( ContentAlignment.TopLeft )]
		public ContentAlignment Value{
			set{ 
				if( value == _value )
					return;

				_value = value;
				Refresh();
			} 
			get{ 
				return _value; 
			}
		}

		/// <summary>
		/// Occurs when the status of this control changed.
		/// </summary>
		public event EventHandler ValueChanged{
			add{
				_valueChanged += value;
			}
			remove{
				_valueChanged -= value;
			}
		}
	}
}
