/*
 * Lays out docking frames inside a panel that sits on one edge of its parent, and sizes the panel
 * to fit them. On each layout pass the visible frames are grouped into lines. Ordinary frames are
 * grouped by their preferred position across the edge, rounded down to a multiple of ten.
 * ToolFrame frames go into one extra line on the side facing away from the border. Each line
 * spaces its frames along the edge, and the line thicknesses add up to the area's thickness. A
 * suspension counter, read by Refresh, OnLayout and GetPreferredSize and changed by SuspendUpdates
 * and ResumeUpdates, holds back repaints and preferred-size layouts while updates are in progress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using DockingFrames.Design;
namespace DockingFrames {
    /// <summary>
    /// A panel docked to a border of its parent that hosts <see cref="DockingFrame"/>
    /// instances. The frames are arranged in lines along the border
    /// (see <see cref="T:DockingFrames.DockManager"/>) and the area grows and
    /// shrinks to fit the space the frames ask for.
    /// </summary>
    [Designer(typeof(DockingAreaDesigner))]
    [ToolboxItem(true)]
    public class DockingArea : Panel {
        #region Types
        /// <summary>
        /// A collection of <see cref="DockingFrame"/>s. This is
        /// used for <see cref="T:DockingFrames.DockingArea"/>.
        /// </summary>
        public class FrameCollection : ControlCollection {
            /// <summary>
            /// Creates a new collection
            /// </summary>
            /// <param name="owner">The owner of the new collection</param>
            public FrameCollection( DockingArea owner ) : base( owner ) {
            }

            /// <summary>
            /// Anything that is not a DockingFrame is dropped without an error, which is what lets
            /// the layout code cast every child to DockingFrame.
            /// </summary>
            public override void Add( Control value ) {
                if( !(value is DockingFrame) )
                    return;

                base.Add( value );
            }

            /// <summary>
            /// If any one of the controls is not a DockingFrame, none of the array is added, not
            /// even the frames before it.
            /// </summary>
            public override void AddRange( Control[] controls ) {
                foreach( Control control in controls )
                    if( !(control is DockingFrame) )
                        return;

                base.AddRange( controls );
            }
        }

        /// <summary>
        /// Keeps items sorted by one coordinate of a point: X, or Y when the constructor's flag is
        /// set. The parallel _keys list holds that coordinate for the item at the same index, and
        /// lookups match only an exact coordinate.
        /// </summary>
        private class LocationList<T> : IEnumerable<T> {
            private List<T> _list;
            private List<int> _keys;
            private bool _y;

            public LocationList( bool y ) {
                _list = new List<T>();
                _keys = new List<int>();
                _y = y;
            }

            /// <summary>
            /// Binary search over the sorted keys. On an exact match it returns that index.
            /// Otherwise it returns -1 when exactOnly is true, or the insertion point (min) when
            /// exactOnly is false.
            /// </summary>
            private int search( int loc, bool exactOnly ) {
                int min = 0, max = _list.Count - 1;
                while( max >= min ) {
                    // The midpoint is computed this way so that min + max cannot overflow.
                    int pos = min + (max - min) / 2;
                    if( loc == _keys[pos] )
                        return pos;

                    if( loc > _keys[pos] )
                        min = pos + 1;
                    else
                        max = pos - 1;
                }
                if( exactOnly )
                    return -1;

                return min;
            }

            public void Add( T value, Point location ) {
                int val = _y ? location.Y : location.X;
                // An item whose key already exists is inserted before the existing one, because
                // the search returns the matching index. Example: with keys {10, 20}, adding 20
                // gives index 1 and keys {10, 20, 20}.
                int index = search( val, false );
                _list.Insert( index, value );
                _keys.Insert( index, val );
            }

            public T Search( Point location ) {
                int pos = search( _y ? location.Y : location.X, true );
                if( pos != -1 )
                    return _list[pos];

                // When no item has exactly this coordinate, reference types such as Line come back
                // as null.
                return default( T );
            }

            public T this[int index] {
                get { return _list[index]; }
            }

            public int Count {
                get { return _list.Count; }
            }

            IEnumerator<T> IEnumerable<T>.GetEnumerator() {
                return _list.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return _list.GetEnumerator();
            }
        }

        /// <summary>
        /// One row of frames along the docked border, or one column in a vertical area. Frames are
        /// ordered by their coordinate along the border and separated by SPACE pixels.
        /// </summary>
        private class Line {
            private const int SPACE = 3;
            private LocationList<DockingFrame> _frames;
            private int _offset;
            private int _length;
            private bool _vertical;

            /// <summary>
            /// Horizontal lines start SPACE in and lose SPACE at both ends, so a width of 200 gives
            /// offset 3 and length 194; vertical lines use the full height from 0.
            /// </summary>
            public Line( Size bounds, bool vertical )
                : this( vertical ? 0 : SPACE, vertical ? bounds.Height : bounds.Width - SPACE * 2, vertical ) {
            }

            public Line( int offset, int length, bool vertical ) {
                _frames = new LocationList<DockingFrame>( vertical );
                _offset = offset;
                _length = length;
                _vertical = vertical;
            }

            /// <summary>
            /// Sizes and places the frames along the line in two passes, then takes the thickest
            /// frame at its assigned length as the line's thickness. crossoffset is where the line
            /// starts across the border, and frames are moved only when perform is set. minlength
            /// is raised to the smallest length this line needs, and the returned thickness is used
            /// to stack the next line.
            /// </summary>
            public int Layout( int crossoffset, bool perform, ref int minlength ) {
                int[] preflen = new int[_frames.Count];
                int[] minlen = new int[_frames.Count];
                // Both start at _length + SPACE because each frame is charged its own trailing
                // SPACE. After the loop, spacer is the slack left once every frame has its
                // preferred length, and mlength the slack left after minimum lengths.
                int spacer = _length + SPACE;
                int mlength = _length + SPACE;
                for( int i = 0; i < _frames.Count; i++ ) {
                    if( _vertical ) {
                        spacer -= preflen[i] = _frames[i].GetPreferredSize( new Size( 0, _length ) ).Height + SPACE;
                        mlength -= minlen[i] = _frames[i].GetPreferredSize( Size.Empty ).Height + SPACE;
                    }
                    else {
                        spacer -= preflen[i] = _frames[i].GetPreferredSize( new Size( _length, 0 ) ).Width + SPACE;
                        mlength -= minlen[i] = _frames[i].GetPreferredSize( Size.Empty ).Width + SPACE;
                    }
                }

                // _length - mlength is now the total of the minimum lengths plus a SPACE for each
                // frame, less one SPACE; the next pass spends mlength on the used lengths.
                int minimum = _length - mlength;
                int[] offsets = new int[_frames.Count];
                int offset = _offset;
                for( int i = 0; i < _frames.Count; i++ ) {
                    // This frame's minimum is given back so that mlength is what it can use while
                    // the frames after it keep their minimums. Its length is its preferred length
                    // cut to that amount, but never below its own minimum.
                    mlength += minlen[i];
                    preflen[i] = Math.Max( minlen[i], Math.Min( preflen[i], mlength ) );
                    mlength -= preflen[i];
                    // The frame sits at its preferred coordinate, held between the end of the
                    // previous frame and that end plus the slack still left, and any gap it takes
                    // is deducted from the slack. Example: _offset 3, length 100, one frame
                    // preferring 40 wide at X 50 gives preflen 43, spacer 60, and offset max(3,
                    // min(63, 50)) = 50, so the frame spans 50 to 90. When preferred lengths
                    // overrun the line, spacer is negative and the frames pack against each other.
                    offsets[i] = Math.Max( offset, Math.Min( offset + spacer, _vertical ? _frames[i].PreferredLocation.Y : _frames[i].PreferredLocation.X ) );
                    spacer -= offsets[i] - offset;
                    offset = offsets[i] + preflen[i];
                    // The SPACE was needed only for spacing; the frame itself gets the bare
                    // length.
                    preflen[i] -= SPACE;
                }

                // Thickness is measured after the lengths are final because each frame's preferred
                // cross size is asked for at the length it actually got.
                int thickness = 0;
                for( int i = 0; i < _frames.Count; i++ ) {
                    if( _vertical )
                        thickness = Math.Max( thickness, _frames[i].GetPreferredSize( new Size( 0, preflen[i] ) ).Width );
                    else
                        thickness = Math.Max( thickness, _frames[i].GetPreferredSize( new Size( preflen[i], 0 ) ).Height );
                }

                if( perform ) {
                    for( int i = 0; i < _frames.Count; i++ ) {
                        Rectangle bounds;
                        if( _vertical ) {
                            bounds = new Rectangle( crossoffset, offsets[i], thickness, preflen[i] );
                            // Storing the cross coordinate gives all frames of this line the same
                            // value, so they quantize to the same key and are grouped together
                            // again on the next pass.
                            _frames[i].PreferredLocation = new Point( crossoffset, _frames[i].PreferredLocation.Y );
                        }
                        else {
                            bounds = new Rectangle( offsets[i], crossoffset, preflen[i], thickness );
                            _frames[i].PreferredLocation = new Point( _frames[i].PreferredLocation.X, crossoffset );
                        }

                        _frames[i].Bounds = bounds;
                    }
                }

                minlength = Math.Max( minimum, minlength );

                return thickness;
            }

            /// <summary>
            /// Gets all <see cref="DockingFrame"/>s of this line
            /// </summary>
            public LocationList<DockingFrame> Frames {
                get { return _frames; }
            }

            /// <summary>
            /// Tells whether <paramref name="frm"/> cannot be added to this line.
            /// </summary>
            public bool Full( DockingFrame frm ) {
                // An OwnLine frame goes only into an empty line, and a line already holding an
                // OwnLine frame takes nothing else.
                if( frm == null )
                    throw new ArgumentNullException( "frm" );

                if( frm.OwnLine && _frames.Count > 0 )
                    return true;

                foreach( DockingFrame frame in _frames )
                    if( frame.OwnLine )
                        return true;

                return false;
            }
        }
        #endregion

        #region Fields
        private DockManager _dockmanager;
        private string _guid;
        /// <summary>
        /// Nesting depth of SuspendUpdates calls. While it is above zero, Refresh does nothing and
        /// GetPreferredSize returns the current size.
        /// </summary>
        private uint _suspend;
        #endregion

        /// <summary>
        /// Creates a new host and sets up layout propertries such as border and size
        /// </summary>
        public DockingArea() {
            // Double buffering, with all painting done in WM_PAINT, keeps the background from
            // flickering as it is redrawn on every move and resize.
            SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true );

            // These are set through base, bypassing the overrides below. The AutoSize and
            // AutoSizeMode setters ignore every value, so only this constructor turns auto sizing
            // on.
            base.Dock = DockStyle.None;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.AutoSize = true;
        }

        private Point Quantize( Point value ) {
            // Integer division rounds toward zero, so (27, 134) becomes (20, 130), and frames
            // whose preferred positions fall in the same ten-pixel band share a line.
            return new Point( 10 * (value.X / 10), 10 * (value.Y / 10) );
        }

        private Size LineLayout( Size proposed, bool perform ) {
            // Lines are keyed on the coordinate across the border: Y for a horizontal area, X for
            // a vertical one. The rest line takes every visible ToolFrame.
            LocationList<Line> list = new LocationList<Line>( !this.Vertical );
            Line rest = new Line( proposed, this.Vertical );
            foreach( Control con in this.Controls ) {
                if( con.Visible ) {
                    if( con is ToolFrame ) {
                        rest.Frames.Add( (DockingFrame)con, ((DockingFrame)con).PreferredLocation );
                    }
                    else {
                        Line found = null;
                        Point ploc = ((DockingFrame)con).PreferredLocation;
                        // A frame opens a new line when no line has exactly its quantized key, or
                        // when the found line refuses it. The new line gets the same key and is
                        // inserted just before the full one.
                        if( (found = list.Search( ploc = Quantize( ploc ) )) == null || found.Full( (DockingFrame)con ) )
                            list.Add( found = new Line( proposed, this.Vertical ), ploc );

                        // The frame is stored under its quantized location, so the frames in a
                        // line are ordered by their rounded coordinate along the border.
                        found.Frames.Add( (DockingFrame)con, ploc );
                    }
                }
            }

            int offset = 0, minlength = 0;
            // The ToolFrame line always sits on the side facing away from the border: first for
            // Right and Bottom areas, last otherwise. In design mode an 8 pixel margin is added on
            // that same side.
            if( this.FarAlign ) {
                if( DesignMode )
                    offset += 8;

                offset += rest.Layout( offset, perform, ref minlength );
            }

            foreach( Line line in list ) {
                offset += line.Layout( offset, perform, ref minlength );
            }

            if( !this.FarAlign ) {
                offset += rest.Layout( offset, perform, ref minlength );
                if( DesignMode )
                    offset += 8;
            }

            // minlength is the largest minimum length of any line, and offset is the sum of the
            // line thicknesses. They become width and height for a horizontal area, and the
            // reverse for a vertical one.
            if( !this.Vertical ) {
                return new Size( minlength, offset );
            }

            return new Size( offset, minlength );
        }

        protected override void OnLayout( LayoutEventArgs levent ) {
            // Runs the full layout against the current size and moves the frames, then lets the
            // frames lay themselves out.
            Size desired = this.LineLayout( this.Size, true );
            // _suspend is 1 here when the layout comes from ResumeUpdates closing the outermost
            // suspension, because ResumeLayout runs before the counter drops. In that case every
            // frame is laid out, not only the affected one.
            if( _suspend == 1 ) {
                foreach( DockingFrame frame in this.Controls ) {
                    frame.PerformLayout();
                }
            }
            else if( levent.AffectedControl != null ) {
                levent.AffectedControl.PerformLayout();
            }

            // Only the thickness is set; the length along the border stays as docking gives it.
            if( Vertical ) {
                this.Width = desired.Width;
            }
            else {
                this.Height = desired.Height;
            }
        }

        public override Size GetPreferredSize( Size proposedSize ) {
            // During a suspension the current size is reported, so the area neither grows nor
            // shrinks until updates resume.
            if( _suspend == 0 )
                return this.LineLayout( proposedSize, false );
            return this.Size;
        }

        private bool FarAlign {
            get { return Dock == DockStyle.Right || Dock == DockStyle.Bottom; }
        }

        protected override Control.ControlCollection CreateControlsInstance() {
            return new FrameCollection( this );
        }

        /// <summary>
        /// The renderer gets both the area and the form's client area in screen coordinates.
        /// Without a form, nothing beyond the base background is painted.
        /// </summary>
        protected override void OnPaintBackground( PaintEventArgs pevent ) {
            base.OnPaintBackground( pevent );

            Form f = this.FindForm();
            if( f == null )
                return;

            DockManager.DefaultRenderer.DrawDockingAreaBackground( pevent, RectangleToScreen( ClientRectangle ), f.RectangleToScreen( f.ClientRectangle ) );
        }

        /// <summary>
        /// Moving or resizing repaints at once because the renderer draws from the area's screen
        /// position; Refresh skips this while updates are suspended.
        /// </summary>
        protected override void OnLocationChanged( EventArgs e ) {
            base.OnLocationChanged( e );

            Refresh();
        }

        protected override void OnSizeChanged( EventArgs e ) {
            base.OnSizeChanged( e );

            Refresh();
        }

        public override void Refresh() {
            if( _suspend == 0 ) {
                base.Refresh();
            }
        }

        /// <summary>
        /// Calls can nest, and each one must be matched by a ResumeUpdates call.
        /// </summary>
        internal void SuspendUpdates() {
            _suspend++;
            SuspendLayout();
        }

        internal void ResumeUpdates() {
            // Layout is resumed and performed before the counter is lowered, so OnLayout still
            // sees this level counted. The repaint waits until the outermost call.
            ResumeLayout( true );
            if( --_suspend == 0 ) {
                Refresh();
            }
        }

        /// <summary>
        /// <see cref="DockStyle.Fill"/> is not allowed.
        /// </summary>
        [DefaultValue( typeof( DockStyle ), "None" )]
        public override DockStyle Dock {
            get {
                return base.Dock;
            }
            set {
                // Top, Bottom, Left and Right are kept. Fill becomes None, which lays the area out
                // like a horizontal one because Vertical is false.
                if( value == DockStyle.None || value == DockStyle.Fill )
                    value = DockStyle.None;

                base.Dock = value;
            }
        }

        /// <summary>
        /// Gets whether this host is aligned to the left or right border of his parent container
        /// </summary>
        [Browsable( false )]
        public bool Vertical {
            get {
                return Dock == DockStyle.Left || Dock == DockStyle.Right;
            }
        }

        /// <summary>
        /// Gets or sets a string value that can be used to refer to this docking area once it's serialized
        /// </summary>
        [Browsable( false )]
        [Localizable( false )]
        public string Guid {
            get {
                return _guid;
            }
            set {
                if( value == _guid )
                    return;

                // The arguments are built before the field changes so they carry the old value.
                // The event fires only on a real change, including a change to or from null.
                GuidChangedEventArgs args = new GuidChangedEventArgs( _guid, value );
                _guid = value;

                if( GuidChanged != null )
                    GuidChanged( this, args );
            }
        }

        /// <summary>
        /// Gets/Sets the <see cref="DockManager"/>-Component of this <see cref="DockingArea"/>
        /// </summary>
        [Description( "Specifies the Dockmanager-Component that allows the toolbars to dock" )]
        [DefaultValue( null )]
        public DockManager DockManager {
            get { return _dockmanager; }
            set {
                if( value == _dockmanager )
                    return;

                // The area leaves the old manager's DockAreas and joins the new one's. The add is
                // skipped when the area is already listed, so it appears there only once.
                DockManager oldManager = _dockmanager;
                _dockmanager = value;

                if( oldManager != null ) {
                    int index = oldManager.DockAreas.IndexOf( this );
                    if( index != -1 )
                        oldManager.DockAreas.RemoveAt( index );

                }

                if( _dockmanager != null && !_dockmanager.DockAreas.Contains( this ) )
                    _dockmanager.DockAreas.Add( this );
            }
        }

        /// <summary>
        /// AutoSize = true is forced.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override bool AutoSize {
            get {
                return base.AutoSize;
            }
            // Every value is ignored, which keeps auto sizing on.
            set {
            }
        }

        /// <summary>
        /// AutoSizeMode = AutoSizeMode.GrowAndShrink is forced.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override AutoSizeMode AutoSizeMode {
            get {
                return base.AutoSizeMode;
            }
            set {
            }
        }

        /// <summary>
        /// Raised when <see cref="Guid"/> changed.
        /// </summary>
        public event EventHandler<GuidChangedEventArgs> GuidChanged;
    }
}
