using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using DockingFrames.CommandManager;
using DockingFrames.Design;

namespace DockingFrames{
    /// <summary>
    /// Special implementation of a <see cref="ListBox"/>
    /// that contains only <see cref="Command"/>
    /// </summary>
    public class CommandListBox : ListBox<Command>
    {
        /// <summary>
        /// Draws focus around <paramref name="bounds"/>
        /// </summary>
        /// <param name="gr">a graphics</param>
        /// <param name="bounds">bounds where to draw</param>
        private void DrawFocus( Graphics gr, Rectangle bounds )
        {
            // Shrinks by one pixel because DrawRectangle strokes one pixel past the width and
            // height, so the right and bottom edges would otherwise fall outside the bounds.
            bounds.Width -= 1;
            bounds.Height -= 1;
            gr.DrawRectangle( Pens.Black, bounds );
        }

        /// <summary>
        /// Draws text in <paramref name="bounds"/>
        /// </summary>
        /// <param name="gr">graphics surface</param>
        /// <param name="bounds">bounds of the text</param>
        /// <param name="text">text to draw</param>
        /// <param name="ext">extend, will be ignored</param>
        private void DrawText( Graphics gr, Rectangle bounds, string text, string ext )
        {
            // The format holds unmanaged resources, so it is disposed after drawing; NoWrap with
            // ellipsis keeps each command on one line.
            using( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;

                // A null text draws nothing.
                if( text != null ){
                    gr.DrawString( text, Font, Brushes.Black, bounds, format );
                }
            }
        }

        protected override void OnPaintBackground( PaintEventArgs e )
        {
            base.OnPaintBackground( e );

            // The box starts one pixel lower and ends one pixel higher than the display area.
            Rectangle all = DisplayRectangle;
            all.Y += 1;
            all.Height -= 2;

            // The box is never taller than the rows it holds, and 0 high for an empty list.
            all.Height = Math.Min( FieldSize.Height * Items.Count, all.Height );

            DockManager.DefaultRenderer.DrawCommandBox( e.Graphics, all );
        }

        protected override void OnDrawItem( DrawItemEventArgs e )
        {
            // A null entry is still listed, but it is drawn as a hatched "invalid" row.
            Command command = Items[e.Index];
            
            if( command != null ){
                // Only the selected row gets the highlighted menu-item background, and it is
                // painted before the text so the text stays on top.
                if( (e.State & DrawItemState.Selected) != 0 ){
                	DockManager.DefaultRenderer.DrawMenuItem( new PaintEventArgs( e.Graphics, e.Bounds ), 
                    	e.Bounds, ButtonState.Checked );
                }

                // The bounds are inset by 25 pixels on each side, which leaves room for the 22 by
                // 22 image drawn at the left edge of the row.
                DrawText( e.Graphics, Rectangle.Inflate( e.Bounds, -25, 0 ), command.Name, null );

                LabelCommand label = command as LabelCommand;
                if( label != null ){
                    DockManager.DefaultRenderer.DrawImage( e.Graphics, label.Image, new Rectangle( e.Bounds.Location, new Size( 22, 22 )), true );
                }
            }
            else{
                using( HatchBrush brush = new HatchBrush( HatchStyle.BackwardDiagonal, Color.Silver, BackColor ) ){
                    e.Graphics.FillRectangle( brush, e.Bounds );
                    DrawText( e.Graphics, e.Bounds, "invalid", null );
                }
            }
        }

        /// <summary>
        /// Gets the list of known <see cref="Command"/>
        /// </summary>
        [Editor( typeof( SearcherEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
        public override ObjectList Items
        {
            get
            {
                return base.Items;
            }
        }
    }

}
