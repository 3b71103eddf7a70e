/*
 * Gives a docking area defaults when it is placed on a design surface, and paints a tab that marks
 * its docked side. Initialize runs FindDock first. FindDock links the area to the first
 * DockManager in the designer host's container and, if the area is undocked, picks a free edge.
 * Initialize then gives the area a new Guid string when it has none. OnPaintAdornments builds a
 * transform from the area's Dock value and passes it to DrawTab, which defines the tab once in
 * local coordinates.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DockingFrames.Design {
    public class DockingAreaDesigner : ParentControlDesigner {
        public override void Initialize(IComponent component) {
            base.Initialize( component );

            DockingArea owner = (DockingArea)component;
            
            FindDock( owner );
            
            if( string.IsNullOrEmpty( owner.Guid ))
                owner.Guid = Guid.NewGuid().ToString();
        }
            
        private void FindDock( DockingArea owner ){
            IDesignerHost host = (IDesignerHost)GetService( typeof( IDesignerHost ) );
            
            // An area that already has a manager keeps it. Otherwise the first DockManager found
            // in the container is used, and with none the property stays null.
            if( owner.DockManager == null ){
                foreach( IComponent component in host.Container.Components ){
                    DockManager manager = component as DockManager;
                    if( manager != null ){
                        owner.DockManager = manager;
                        break;
                    }
                }    
            }

            // Only an undocked area is given an edge. Edges held by other areas are marked, and
            // the first free one in DOCKSEQ order wins: if others dock Top and Left, this one gets
            // Bottom. Fill and None aren't in DOCKSEQ, so they occupy nothing, and with all four
            // edges taken the area stays None.
            if( owner.Dock == DockStyle.None ){
                bool[] occupied = new bool[DOCKSEQ.Length];
                foreach( IComponent component in host.Container.Components ){
                    DockingArea area = component as DockingArea;
                    if( area != null && area != owner ){
                        int index = Array.IndexOf<DockStyle>( DOCKSEQ, area.Dock );
                        if( index != -1 )
                            occupied[ index ] = true;    
                    }
                }
                
                for( int i = 0; i < DOCKSEQ.Length; i++ ){
                    if( !occupied[i] ){
                        owner.Dock = DOCKSEQ[i];
                        return;
                    }
                }
            }
        }
        
        private static DockStyle[] DOCKSEQ = new DockStyle[]{
              DockStyle.Top,
              DockStyle.Bottom,
              DockStyle.Left,
              DockStyle.Right
            };
        
        
        /// <summary>
        /// The tab is 8 units wide and 50 long in local coordinates, with its flat side on x = 7
        /// and its rounded corners at x = 0, and it carries a small arrow pointing toward the flat
        /// side. Each brush matrix has the same transform appended, so the gradients follow the tab
        /// when it is rotated or mirrored.
        /// </summary>
        private void DrawTab( PaintEventArgs pe, Matrix transform ) {
            using( GraphicsPath path = new GraphicsPath() ) {
                path.AddLine( 7, 50, 7, 0 );
                path.AddArc( new Rectangle( 0, 0, 3, 3 ), 270, -90 );
                path.AddArc( new Rectangle( 0, 47, 3, 3 ), 180, -90 );
                path.CloseFigure();
                path.Transform( transform );

                using( LinearGradientBrush brush = new LinearGradientBrush(
                    new Point( 0, 0 ), new Point( 1, 0 ), Color.FromArgb( 239, 243, 255 ), Color.FromArgb( 198, 219, 255 ) ) ) {
                    // Matrix (0,50,1,0,0,0) maps the gradient vector (0,0)-(1,0) onto
                    // (0,0)-(0,50), so the gradient runs along the tab's 50-unit length.
                    using( Matrix rotate = new Matrix( 0, 50, 1, 0, 0, 0 ) ) {
                        rotate.Multiply( transform, MatrixOrder.Append );
                        brush.Transform = rotate;
                    }

                    pe.Graphics.FillPath( brush, path );

                    using( Pen pen = new Pen( Color.FromArgb( 0, 60, 116 ) ) ) {
                        pe.Graphics.DrawPath( pen, path );
                    }

                    // Path and brush are reused for the arrow: Reset drops the tab outline, and
                    // the outer and inner triangles form a chevron centred on y = 25.
                    path.Reset();
                    path.AddPolygon( new Point[]{
                    new Point( 2, 21 ),
                    new Point( 6, 25 ),
                    new Point( 2, 29 ),

                    new Point( 2, 26 ),
                    new Point( 4, 25 ),
                    new Point( 2, 24 ),
                    } );
                    path.Transform( transform );

                    brush.LinearColors = new Color[]{
                    Color.FromArgb( 66, 97, 165 ),
                    Color.FromArgb( 10, 15, 25 )
                };

                    // Maps the gradient to run from y = 22 to y = 28, across the arrow's height.
                    using( Matrix rotate = new Matrix( 0, 6, 1, 0, 0, 22 ) ) {
                        rotate.Multiply( transform, MatrixOrder.Append );
                        brush.Transform = rotate;
                    }

                    pe.Graphics.DrawPath( Pens.White, path );
                    pe.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    pe.Graphics.FillPath( brush, path );
                }
            }
        }
            
        protected override void OnPaintAdornments( PaintEventArgs pe ) {
            DockingArea area = (DockingArea)Component;
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            
            using( Matrix matrix = new Matrix() ) {
                // Left puts the tab's flat side on the area's right edge, centred vertically: an
                // area of 200 by 400 gets the tab at x 192 to 199, y 175 to 225. Right mirrors it
                // onto the left edge, and Top and Bottom rotate it across the bottom and top
                // edges. Any other Dock value draws nothing.
                switch( area.Dock ) {
                    case DockStyle.Left:
                        matrix.Translate( area.Width - 8, area.Height / 2 - 25 );
                        break;
                    case DockStyle.Top :
                        matrix.Rotate( 90 );
                        matrix.Scale( -1, 1, MatrixOrder.Append );
                        matrix.Translate( area.Width / 2 - 25, area.Height - 8, MatrixOrder.Append );
                        break;
                    case DockStyle.Right:
                        matrix.Scale( -1, 1 );
                        matrix.Translate( 7, area.Height / 2 - 25, MatrixOrder.Append );
                        break;
                    case DockStyle.Bottom:
                        matrix.Rotate( 270 );
                        matrix.Translate( area.Width / 2 - 25, 7, MatrixOrder.Append );
                        break;
                    default:
                        return;
                }

                DrawTab( pe, matrix );
            }
        }
    }
}
