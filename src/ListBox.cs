using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace DockingFrames {
    /// <summary>
    /// A tool control that displays items in a grid so that the user can select
    /// one of them. In addition to this, the items can be changed via drag'n'drop
    /// </summary>
    /// <typeparam name="T">Type of item to store in this ListBox</typeparam>
    [Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
	public class ListBox<T>:ScrollableControl {
        private ObjectList _items;
		private int _selectedindex = -1;
		private Rectangle _dragbox = Rectangle.Empty;
        private Size _fieldsize = new Size(80, 23);
        private int _suspendupdatecount;

        private int _insertat = -1;

        /// <summary>
        /// Create a new listbox control
        /// </summary>
        public ListBox() {
            _items = new ObjectList(this);
			SetStyle(ControlStyles.UserPaint|ControlStyles.ResizeRedraw|ControlStyles.Selectable|
				ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = SystemColors.Window;
        }
		
		/// <summary>
		/// Adds the WS_EX_STATICEDGE style so that the control is drawn with a
		/// three-dimensional border.
		/// </summary>
		protected override CreateParams CreateParams {
			get {
				const int WS_EX_STATICEDGE = 0x20000;
				CreateParams cp = base.CreateParams;
				// WS_EX_STATICEDGE gives the window a three-dimensional border.
				cp.ExStyle |= WS_EX_STATICEDGE;
				return cp;
			}
		}
		
		/// <summary>
		/// Don't display any controls
		/// </summary>
		/// <returns>A ControlCollection which is clear and that disables all adding methods</returns>
		protected override System.Windows.Forms.Control.ControlCollection CreateControlsInstance() {
			// The collection returned here throws on Add and AddRange, so the list cannot hold
			// child controls.
			return new ControlCollection(this);
		}

        /// <summary>
        /// Updates all items and the scroll size
        /// </summary>
        protected void UpdateItems() {
            // While BeginUpdate calls are outstanding, item changes neither resize nor repaint;
            // EndUpdate catches up.
            if (_suspendupdatecount > 0)
                return;

            // Two extra pixels of height leave room for the one-pixel offset above the first row
            // and below the last. Example: 5 items of height 23 give a scroll height of 117.
            AutoScrollMinSize = new Size(_fieldsize.Width, _fieldsize.Height * _items.Count + 2);
            Refresh();
        }

        /// <summary>
        /// Pause the drawing
        /// </summary>
        public void BeginUpdate() {
            _suspendupdatecount++;
        }

        /// <summary>
        /// End the pausing of drawing and refresh the ListBox
        /// </summary>
        public void EndUpdate() {
            // Surplus EndUpdate calls are absorbed by resetting the counter to zero instead of
            // letting it go negative.
            if((--_suspendupdatecount)<=0) {
                _suspendupdatecount = 0;
                UpdateItems();
            }
        }

        /// <summary>
        /// Scroll to the item with the index
        /// </summary>
        /// <param name="index">index of the item</param>
        public void EnsureVisible(int index) {
            Rectangle b = GetAbsBoundsAtIndex(index);
            AutoScrollPosition = new Point(0, b.Y);
        }

        /// <summary>
        /// Get the index of the first item that is visible on the position
        /// </summary>
        /// <param name="x">x-position</param>
        /// <param name="y">y-position</param>
        /// <returns>index of the item on the given position</returns>
        protected int GetIndexAtPosition(int x, int y) {
            // The extra 1 matches the one-pixel offset that GetBoundsAtIndex adds.
            y -= AutoScrollPosition.Y + 1;
            // Any y is clamped into the item range, so a point below the last item yields the last
            // index; with no items the result is -1.
            return Math.Min(_items.Count - 1, Math.Max(0, y / _fieldsize.Height));
        }

        /// <summary>
        /// Get the bounds of an item with the given index
        /// </summary>
        /// <param name="index">index of an item</param>
        /// <returns>Bounds of the item</returns>
        protected Rectangle GetBoundsAtIndex(int index) {
            Rectangle res = GetAbsBoundsAtIndex(index);
            res.Y += AutoScrollPosition.Y + 1;
            return res;
        }

        /// <summary>
        /// Get the bounds of the item with the given index in location to the whole list box
        /// </summary>
        /// <param name="index">index of the item</param>
        /// <returns>Bounds of the item</returns>
        private Rectangle GetAbsBoundsAtIndex(int index) {
            return new Rectangle(
                1,
                index * _fieldsize.Height,
                DisplayRectangle.Width - 2,
                _fieldsize.Height);
        }

        /// <summary>
        /// Paint this ListBox and it's items
        /// </summary>
        /// <param name="e">EventArgs that contains informations about the painting graphics and the dirty rectangle</param>
        protected override void OnPaint(PaintEventArgs e) {
            if (_items.Count > 0) {
                // Only the rows touching the clip rectangle are drawn; start and end are clamped
                // into the item range.
                int start = GetIndexAtPosition(0, e.ClipRectangle.Y);
                int end = GetIndexAtPosition(0, e.ClipRectangle.Bottom);

                Rectangle bounds = GetBoundsAtIndex(start);

                for (int i = start; i <= end; i++) {
                    DrawItemState state = DrawItemState.Default;
                    // The selection highlight is shown only while the control has focus, so focus
                    // changes repaint the selected row.
                    if (i == _selectedindex && Focused)
                        state |= DrawItemState.Selected;
                    
                    OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, bounds, i, state));
                    
                    bounds.Y += _fieldsize.Height;
                }
            }

            // The insert mark is drawn last so that it lies over the rows it sits between.
            if (_insertat != -1) {
                Rectangle bounds = GetBoundsAtIndex(_insertat);
                // The mark is 7 pixels high and centered on the top edge of row _insertat, which
                // is the boundary between two rows.
                DrawInsertMark(e.Graphics, new Rectangle(bounds.X, bounds.Y-3, bounds.Width, 7), true);
            }
        }

        /// <summary>
        /// Draws an insert mark on g with the color black
        /// </summary>
        /// <param name="g">Graphics to draw the insert mark on</param>
        /// <param name="rct">Bounding rectangle of the insert mark</param>
        /// <param name="horizontal">Horizontal or verticalmark</param>
        private void DrawInsertMark(Graphics g, Rectangle rct, bool horizontal) {
            using (GraphicsPath path = new GraphicsPath()) {
                if (horizontal) {
                    // Each end becomes a small arrow head pointing toward the middle.
                    int half = rct.Height / 2;
                    path.AddLines(new Point[] {
                        new Point(rct.X+half-1, rct.Y+half),
                        rct.Location,
                        new Point(rct.X, rct.Bottom),
                        new Point(rct.X + half - 1, rct.Y+half+2)
                    });
                    path.AddLines(new Point[] {
                        new Point(rct.Right - half + 1, rct.Y + half + 2),
                        new Point(rct.Right, rct.Bottom),
                        new Point(rct.Right, rct.Y),
                        new Point(rct.Right - half + 1, rct.Y + half),
                    });
                    path.CloseFigure();
                }
                g.FillPath(Brushes.Black, path);
            }
        }

        /// <summary>
        /// Draw an item on e.Graphics in the bounds of e.Bounds
        /// </summary>
        /// <param name="e">Positional and drawing informations</param>
        protected virtual void OnDrawItem(DrawItemEventArgs e) {
            object item = _items[e.Index];
            if (item!=null) {
                e.Graphics.DrawString(item.ToString(),e.Font, Brushes.Black, e.Bounds.Location);
            }

            // OnPaint passes Selected for the selected row while the list has focus.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
                ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds);
            }
        }

        /// <summary>
        /// Removes the DrawItemState.Selected status from the selected item
        /// </summary>
        /// <param name="e">Arguments belonging to this event</param>
        protected override void OnLostFocus(EventArgs e) {
            base.OnLostFocus(e);
            // The selected row is repainted because its highlight depends on Focused.
            Invalidate(GetBoundsAtIndex(_selectedindex));
            Update();
        }

        /// <summary>
        /// Sets the DrawItemState.Selected status to the currently selected item
        /// </summary>
        /// <param name="e">Arguments belonging to this event</param>
        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            Invalidate(GetBoundsAtIndex(_selectedindex));
            Update();
        }

        /// <summary>
        /// Starts a drag&amp;drop operation if the selected item is focused and Button is MouseButtons.Left
        /// </summary>
        /// <param name="e">MouseButtons and position informations</param>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            Focus();

            if (e.Button == MouseButtons.Left) {
                // The setter clamps the index, so a click below the last item selects the last
                // item.
                SelectedIndex = GetIndexAtPosition(e.X, e.Y);

                if (_selectedindex != -1) {
                    // The drag rectangle is centered on the press point in screen coordinates; a
                    // drag starts only once the mouse leaves it.
                    _dragbox = new Rectangle(MousePosition, SystemInformation.DragSize);
                    _dragbox.Offset(-_dragbox.Width / 2, -_dragbox.Height / 2);
                }
            }
        }

        /// <summary>
        /// Starts a DoDragDrop operation if the selected item is focused and Button is MouseButtons.Left
        /// </summary>
        /// <param name="e">MouseButtons and position informations</param>
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);

            if (SelectedIndex != -1 && e.Button==MouseButtons.Left && !_dragbox.Contains(MousePosition)) {
				T sel = SelectedItem;
                // DoDragDrop blocks until the drop ends, so a drop onto this same list already
                // inserts the item before the removal below runs.
                DragDropEffects effect = DoDragDrop(new DragItemInfo<T>(sel, this), DragDropEffects.Move);

                // The removal uses SelectedIndex after the drop, which ObjectList.OnInsert has
                // shifted if the item was inserted at or before it.
                if (effect == DragDropEffects.Move)
                    Items.RemoveAt(SelectedIndex);
            }
        }

        /// <summary>
        /// Draws a preview indicator where the item will be inserted
        /// </summary>
        /// <param name="drgevent">The DragDropEvents</param>
        protected override void OnDragOver(DragEventArgs drgevent) {
            DragItemInfo<T> info = drgevent.Data.GetData(typeof(DragItemInfo<T>)) as DragItemInfo<T>;
            if (!AllowDrop || info == null) {
                drgevent.Effect = DragDropEffects.None;
                return;
            }
			
            Point pos = PointToClient(new Point(drgevent.X, drgevent.Y));
            int index = GetIndexAtPosition(pos.X, pos.Y);

            Rectangle rowbounds = GetBoundsAtIndex(index);
            // Below the middle of a row, the insert point moves to after that row.
            if (pos.Y > rowbounds.Y + rowbounds.Height / 2)
                index++;

            InsertAt = index;
            drgevent.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Removes the preview indicator
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnDragLeave(EventArgs e) {
            InsertAt = -1;
        }

        /// <summary>
        /// Inserts the dragged item
        /// </summary>
        /// <param name="drgevent">The DragDropEvents</param>
        protected override void OnDragDrop(DragEventArgs drgevent) {
            DragItemInfo<T> info = drgevent.Data.GetData(typeof(DragItemInfo<T>)) as DragItemInfo<T>;
            if (info!=null && drgevent.Effect == DragDropEffects.Move) {
                // The target index is clamped into 0..Count, so a stale insert point still gives a
                // legal position.
                _items.Insert(Math.Max(0, Math.Min(_items.Count, _insertat)), info.Item);
                InsertAt = -1;
            }
        }

        /// <summary>
        /// Get an ObjectList of all items of this ListBox
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual ObjectList Items {
            get{
                return _items;
            }
        }
		
        /// <summary>
        /// Get or set the index of the selected item
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int SelectedIndex {
			get {
				return _selectedindex;
			}
			set {
                // Values are clamped into the item range; with no items this gives -1.
                value = Math.Min(_items.Count - 1, Math.Max(0, value));
				if (value == _selectedindex) return;
				
                // Both the new and the old row are invalidated so that the highlight moves.
                Invalidate(GetBoundsAtIndex(value));
                Invalidate(GetBoundsAtIndex(_selectedindex));
				_selectedindex = value;
                Update();
			}
		}

        /// <summary>
        /// Get or set the index where the dragged item will be inserted if the users
        /// releases the mouse button
        /// </summary>
        private int InsertAt {
            get {
                return _insertat;
            }
            set {
                // -1 means no insert mark, and Count means after the last item.
                value = Math.Min(_items.Count, Math.Max(-1, value));
                if (value == _insertat)
                    return;

                // Both the old and the new mark areas are invalidated, matching the 7-pixel band
                // drawn in OnPaint.
                Rectangle b = GetBoundsAtIndex(value);
                Invalidate(new Rectangle(b.X, b.Y - 3, b.Width, 7));

                b = GetBoundsAtIndex(_insertat);
                Invalidate(new Rectangle(b.X, b.Y - 3, b.Width, 7));

                _insertat = value;
                Update();
            }
        }
		
        /// <summary>
        /// Get the item at the current position. May be null or NULL
        /// if SelectedIndex is out of range
        /// </summary>
		[Browsable(false)]
		public T SelectedItem {
			get {
				// Returns default(T) when nothing is selected.
				if (_selectedindex == -1) return default(T);
				return Items[_selectedindex];
			}
		}

        /// <summary>
        /// Size of a row
        /// </summary>
        protected Size FieldSize {
            get {
                return _fieldsize;
            }
        }

        /// <summary>
        /// Set or get the background color of this control
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        public override Color BackColor {
            get {
                return base.BackColor;
            }
            set {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// A ControlCollection that contains no child controls and that disables all adding and insert methods
        /// </summary>
        public class ControlCollection : System.Windows.Forms.Control.ControlCollection{
			/// <summary>
			/// Create a new instance
			/// </summary>
			/// <param name="owner">Owner of this ControlCollection</param>
			public ControlCollection(ListBox<T> owner) : base(owner) {}
		
            /// <summary>
            /// Throw an exception because this ControlCollection is clear
            /// </summary>
            /// <param name="value">value to add</param>
			public override void Add(Control value) {
                throw new NotSupportedException("no controls can be added");
			}
		
            /// <summary>
            /// Throw an exception because this ControlCollection is clear
            /// </summary>
            /// <param name="controls">Controls to add</param>
			public override void AddRange(Control[] controls) {
                throw new NotSupportedException("no controls can be added");
			}
		}

        /// <summary>
        /// Collection containing all items of a ListBox
        /// </summary>
        public class ObjectList:CollectionBase<ListBox<T>, T> {
            /// <summary>
            /// Create a new instance
            /// </summary>
            /// <param name="owner">Owner that manages this list</param>
            public ObjectList(ListBox<T> owner):base(owner) {}

            /// <summary>
            /// Adjust selected index
            /// </summary>
            /// <param name="index">index of the item to insert</param>
            /// <param name="value">item to insert</param>
            protected override void OnInsert(int index, object value) {
                // Inserting at or before a tracked index shifts it down by one, so it still points
                // at the same row.
                if (Owner._insertat >= index)
                    Owner._insertat++;

                if (Owner._selectedindex >= index)
                    Owner._selectedindex++;
            }

            /// <summary>
            /// Adjust selected index
            /// </summary>
            protected override void OnClear() {
                Owner._insertat = -1;
                Owner._selectedindex = -1;
            }

            /// <summary>
            /// Adjust selected index
            /// </summary>
            /// <param name="index">index of the removed item</param>
            /// <param name="value">the removed item</param>
            protected override void OnRemove(int index, object value) {
                // Removing the selected item clears the selection; removing one above it moves the
                // index up by one.
                if (Owner._selectedindex == index)
                    Owner._selectedindex = -1;
                else if (Owner._selectedindex > index)
                    Owner._selectedindex--;

                // The insert point at or after the removed index moves back by one.
                if (Owner._insertat >= index)
                    Owner._insertat--;
            }

            /// <summary>
            /// Clears the selection if the replaced item was selected
            /// </summary>
            /// <param name="index">the index of the new item</param>
            /// <param name="oldValue">the old item</param>
            /// <param name="newValue">the new item</param>
            protected override void OnSet(int index, object oldValue, object newValue) {
                // Replacing the selected item clears the selection.
                if (Owner._selectedindex == index)
                    Owner._selectedindex = -1;
            }

            protected override void OnInsertComplete(int index, object value) {
                Owner.UpdateItems();
            }

            protected override void OnAddRangeComplete(T[] values) {
                Owner.UpdateItems();
            }

            protected override void OnRemoveComplete(int index, object value) {
                Owner.UpdateItems();
            }

            protected override void OnClearComplete() {
                Owner.UpdateItems();
            }
        }

        public class DragItemInfo<K> {
            private K _item;
            private ListBox<K> _owner;

            /// <summary>
            /// Create a new instance
            /// </summary>
            /// <param name="item">Dragged item</param>
            /// <param name="owner">Owner</param>
            public DragItemInfo(K item, ListBox<K> owner) {
                // Null items or owners are refused, so a drag always carries an item and its
                // source list.
                if (item == null || owner == null)
                    throw new ArgumentNullException("item or owner");

                _item = item;
                _owner = owner;
            }

            /// <summary>
            /// Get the item
            /// </summary>
            public K Item{
                get{
                    return _item;
                }
            }

            /// <summary>
            /// Get the owner of this item
            /// </summary>
            public ListBox<K> Owner {
                get {
                    return _owner;
                }
            }
        }
	}
}
