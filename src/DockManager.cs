/*
 * Ties docking areas and frames to one owner form and remembers, per frame Guid, where each frame
 * last sat, so a frame returns there when it is added again or a saved layout is loaded. The two
 * collections hook area and frame events: frame moves update the stored DockInfo, and area renames
 * or child changes update its area Guid. Moves the manager makes itself run with _frameschanging
 * set, and frames brought in with an area run with _areaschanging set, so those handlers do not
 * rewrite stored places mid-move. A window hook on the owner form sets HideFloats when the
 * application loses focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DockingFrames.Design;
using DockingFrames.CommandManager;
using System.Xml;

namespace DockingFrames {
    [ToolboxItem(true), Designer(typeof(DockManagerDesigner))]
    public class DockManager : Component {
        #region ActivationFilter

        /// <summary>
        /// Subclasses the owner form's window so that the form's caption stays drawn active while
        /// focus sits in one of its floating windows, and so that HideFloats follows application
        /// activation.
        /// </summary>
        private class ActivationFilter : NativeWindow {
            private DockManager _owner;

            public ActivationFilter(DockManager owner) {
                if (owner == null) throw new ArgumentNullException("owner");
                _owner = owner;
            }

            public void AssignHandle(Form mainform) {
                if (mainform == null) return;
                // Any earlier form is released first, so the filter follows only the latest owner
                // form.
                if (Handle != IntPtr.Zero) ReleaseHandle();
                base.AssignHandle(mainform.Handle);
            }

            protected override void WndProc(ref Message m) {
                if (m.Msg == Win32.WM_ACTIVATEAPP) {
                    // The assignment both stores and tests the flag: a WParam of 0 means the
                    // application is being deactivated, so floats are hidden and the form is sent
                    // an inactive caption message of its own.
                    if (_owner.HideFloats = (m.WParam.ToInt32() == 0)) {
                        Message msg = Message.Create(m.HWnd, Win32.WM_NCACTIVATE, IntPtr.Zero, IntPtr.Zero);
                        base.WndProc(ref msg);
                    }
                } else if (m.Msg == Win32.WM_NCACTIVATE) {
                    // A caption deactivation that arrives while the application is still active,
                    // such as focus moving to a floating window, is turned into an activation so
                    // the main caption does not flicker to inactive.
                    if (m.WParam.ToInt32() == 0 && !_owner.HideFloats) m.WParam = new IntPtr(1);
                }
                base.WndProc(ref m);
            }
        }

        #endregion

        #region DockingAreaCollection

        /// <summary>
        /// Keeps the manager's frame list in step with the areas: each frame already inside an
        /// added area joins DockingFrames, and the area's Guid and child changes are tracked into
        /// the stored places.
        /// </summary>
        public class DockingAreaCollection : CollectionBase<DockManager, DockingArea> {
            public DockingAreaCollection(DockManager manager) : base(manager) { }

            protected override void OnInsertComplete(int index, object value) {
                DockingArea area = (DockingArea)value;
                // With this flag set, each frame added below records its present place instead of
                // being moved to a stored one.
                Owner._areaschanging = true;
                if (area.DockManager != Owner) area.DockManager = Owner;
                area.GuidChanged += new EventHandler<GuidChangedEventArgs>(area_GuidChanged);
                area.ControlAdded += new ControlEventHandler(area_ControlAdded);
                area.ControlRemoved += new ControlEventHandler(area_ControlRemoved);
                foreach (DockingFrame frm in area.Controls) {
                    Owner._dockingFrames.Add(frm);
                }
                Owner._areaschanging = false;
            }

            /// <summary>
            /// Detaches the area and takes its frames out of DockingFrames; their stored places are
            /// kept.
            /// </summary>
            protected override void OnRemoveComplete(int index, object value) {
                DockingArea area = (DockingArea)value;
                Owner._areaschanging = true;
                if (area.DockManager == Owner) area.DockManager = null;
                area.GuidChanged -= new EventHandler<GuidChangedEventArgs>(area_GuidChanged);
                area.ControlAdded -= new ControlEventHandler(area_ControlAdded);
                area.ControlRemoved -= new ControlEventHandler(area_ControlRemoved);
                foreach (DockingFrame frm in area.Controls) {
                    Owner._dockingFrames.Remove(frm);
                }
                Owner._areaschanging = false;
            }

            /// <summary>
            /// A replacement is treated as the old area leaving and the new one arriving, so
            /// handlers never stay on the old area.
            /// </summary>
            protected override void OnSetComplete(int index, object oldValue, object newValue) {
                OnRemoveComplete(index, oldValue);
                OnInsertComplete(index, newValue);
            }            

            /// <summary>
            /// Removing one area at a time, last first, sends each through the removal path, so its
            /// handlers are detached and its frames leave the frame list.
            /// </summary>
            protected override void OnClear() {
                for (int i = Count - 1; i >= 0; i--) List.RemoveAt(i);
            }

            /// <summary>
            /// A renamed area keeps its frames' stored places pointing at it, by rewriting DockGuid
            /// for every child frame that has an entry.
            /// </summary>
            void area_GuidChanged(object sender, GuidChangedEventArgs e) {
                DockingArea area = (DockingArea)sender;
                foreach (DockingFrame frm in area.Controls) {
                    if (frm.Guid != null && Owner._dockinfos.ContainsKey(frm.Guid)) {
                        Owner._dockinfos[frm.Guid].DockGuid = area.Guid;
                    }
                }
            }

            /// <summary>
            /// A frame pulled out of an area by other code has its stored area cleared, so it comes
            /// back floating; moves the manager makes are skipped.
            /// </summary>
            void area_ControlRemoved(object sender, ControlEventArgs e) {
                if (!Owner._frameschanging) {
                    DockingFrame frm = (DockingFrame)e.Control;
                    if (frm.Guid != null && Owner._dockinfos.ContainsKey(frm.Guid)) {
                        Owner._dockinfos[frm.Guid].DockGuid = null;
                    }
                }
            }

            /// <summary>
            /// A frame dropped into an area by other code has that area stored as its place.
            /// </summary>
            void area_ControlAdded(object sender, ControlEventArgs e) {
                if (!Owner._frameschanging) {
                    DockingArea area = (DockingArea)sender;
                    DockingFrame frm = (DockingFrame)e.Control;
                    if (frm.Guid != null && Owner._dockinfos.ContainsKey(frm.Guid)) {
                        Owner._dockinfos[frm.Guid].DockGuid = area.Guid;
                    }
                }
            }
        }

        #endregion

        #region DockingFrameCollection

        /// <summary>
        /// Attaches frames to the manager and places each one: a new frame is moved to its stored
        /// place, or to a default place, and later moves and renames of the frame update its stored
        /// entry.
        /// </summary>
        public class DockingFrameCollection : CollectionBase<DockManager, DockingFrame> {
            public DockingFrameCollection(DockManager owner) : base(owner) { }

            /// <summary>
            /// All areas hold layout while the frames go, so they lay out once at the end; frames
            /// not in the list are skipped.
            /// </summary>
            public void RemoveRange(DockingFrame[] values) {
                Owner.SuspendUpdates();
                foreach (DockingFrame frm in values) {
                    if (List.Contains(frm)) List.Remove(frm);
                }
                Owner.ResumeUpdates();
            }

            protected override void OnAddRange(DockingFrame[] values) {
                Owner.SuspendUpdates();
            }

            protected override void OnAddRangeComplete(DockingFrame[] values) {
                Owner.ResumeUpdates();
            }
            
            protected override void OnInsertComplete(int index, object value) {
                DockingFrame frm = (DockingFrame)value;
                // Set for the whole insert, so the area and location handlers ignore the
                // reparenting and moves that follow.
                Owner._frameschanging = true;
                if (frm.DockManager != Owner) frm.DockManager = Owner;
                frm.GuidChanged += new EventHandler<GuidChangedEventArgs>(frame_GuidChanged);
                frm.LocationChanged += new EventHandler(frame_LocationChanged);
                frm.FloatLocationChanged += new EventHandler(frame_LocationChanged);
                if (Owner._areaschanging) {
                    // The frame arrived with its area, so its current place overwrites any stored
                    // entry; a frame with no Guid gets none.
                    if (!string.IsNullOrEmpty(frm.Guid)) Owner._dockinfos[frm.Guid] = Owner.CreateDockInfo(frm);
                } else {
                    DockInfo dinfo;
                    if (frm.Guid != null && Owner._dockinfos.ContainsKey(frm.Guid)) {
                        dinfo = Owner._dockinfos[frm.Guid];
                    } else {
                        // With no stored place, the frame goes to the top-left of the first area;
                        // with no areas at all, DockGuid stays null and the frame floats at screen
                        // point (0, 0).
                        dinfo = Owner.CreateDefaultDockInfo();
                    }
                    Owner.TrackTo(dinfo.Location, frm, Owner.GetAreaByGuid(dinfo.DockGuid));
                }
                Owner._frameschanging = false;
            }

            protected override void OnRemoveComplete(int index, object value) {
                DockingFrame frm = (DockingFrame)value;
                // The frame's stored entry is kept, so a frame later added with the same Guid
                // returns to where it was; CleanDockInfos drops such entries.
                Owner._frameschanging = true;
                if (frm.DockManager == Owner) frm.DockManager = null;
                frm.GuidChanged -= new EventHandler<GuidChangedEventArgs>(frame_GuidChanged);
                frm.LocationChanged -= new EventHandler(frame_LocationChanged);
                frm.FloatLocationChanged -= new EventHandler(frame_LocationChanged);
                // Only a floating frame, or one docked in an area this manager holds, is taken off
                // its parent.
                if (frm.IsFloating || Owner._dockingAreas.Contains(frm.Parent as DockingArea)) frm.Parent = null;
                Owner._frameschanging = false;
            }

            protected override void OnSetComplete(int index, object oldValue, object newValue) {
                OnRemoveComplete(index, oldValue);
                OnInsertComplete(index, newValue);
            }

            protected override void OnClear() {
                for (int i = Count - 1; i >= 0; i--) List.RemoveAt(i);
            }

            /// <summary>
            /// Moves the frame's stored place to its new key, so that a rename keeps its position;
            /// for example, a frame going from "a" to "b" carries a's entry over to "b" unless "b"
            /// already has an entry.
            /// </summary>
            void frame_GuidChanged(object sender, GuidChangedEventArgs e) {
                DockingFrame frm = (DockingFrame)sender;
                DockInfo d = null; 
                if (e.OldGuid != null && Owner._dockinfos.ContainsKey(e.OldGuid)) {
                    d = Owner._dockinfos[e.OldGuid];
                    Owner._dockinfos.Remove(e.OldGuid);
                }
                // An empty new Guid leaves the frame untracked, and its entry under the old key
                // has already been dropped. A new Guid that is already stored keeps its entry, and
                // the frame goes to that place.
                if (!string.IsNullOrEmpty(e.NewGuid)) {
                    if (Owner._dockinfos.ContainsKey(e.NewGuid)) {
                        d = Owner._dockinfos[e.NewGuid];
                        Owner._frameschanging = true;
                        Owner.TrackTo(d.Location, frm, Owner.GetAreaByGuid(d.DockGuid));
                        Owner._frameschanging = false;
                    } else {
                        // A frame that had no entry under its old Guid gets one built from its
                        // present place.
                        if (d == null) d = Owner.CreateDockInfo(frm);
                        Owner._dockinfos.Add(e.NewGuid, d);
                    }
                } 
            }

            /// <summary>
            /// Records each user move of a tracked frame. A floating frame stores its floating
            /// form's screen location; a docked frame stores its PreferredLocation, which lies in
            /// the area's client space.
            /// </summary>
            void frame_LocationChanged(object sender, EventArgs e) {
                if (Owner._frameschanging) return;
                DockingFrame frm = (DockingFrame)sender;
                if (frm.Guid != null && Owner._dockinfos.ContainsKey(frm.Guid)) {
                    if (frm.IsFloating) {
                        Owner._dockinfos[frm.Guid].Location = frm.FloatingForm.Location;
                    } else {
                        Owner._dockinfos[frm.Guid].Location = frm.PreferredLocation;
                    }
                }
            }
        }

        #endregion

        #region ToolBarInfoList
        
        /// <summary>
        /// Gives each toolbar info this manager as owner on insert and takes it away on removal or
        /// clear.
        /// </summary>
        public class ToolBarInfoList : CollectionBase<DockManager, ToolBarInfo> {
            public ToolBarInfoList(DockManager owner) : base(owner) { }
            
            /// <summary>
            /// The owner is set before the item goes into the list.
            /// </summary>
            protected override void OnInsert(int index, object value) {
                ((ToolBarInfo)value).SetOwner(Owner);
            }

            protected override void OnRemove(int index, object value) {
                ((ToolBarInfo)value).SetOwner(null);
            }

            protected override void OnClear() {
                foreach (ToolBarInfo tb in List) tb.SetOwner(null);
            }
        }

        #endregion

        #region CommandList

        public class CommandList : CollectionBase<DockManager, Command> {
            public CommandList(DockManager owner) : base(owner) { }
        }

        #endregion

        /// <summary>
        /// A single renderer shared by every DockManager, made on first read.
        /// </summary>
        private static FrameRenderer __renderer = null;
        public static FrameRenderer DefaultRenderer {
            get {
                if (__renderer == null) __renderer = new Office2003Renderer(new SilverColorTable());
                return __renderer;
            }
            // null brings back the Silver default.
            set { __renderer = value; }
        }

        /// <summary>
        /// The form that floating frames are made children of, and whose activation the filter
        /// watches.
        /// </summary>
        private Form _ownerform;
        private bool _hidefloats = false;
        private ActivationFilter _activationfilter;
        private DockingAreaCollection _dockingAreas;
        private DockingFrameCollection _dockingFrames;
        private StringDictionary<DockInfo> _dockinfos;
        private CommandList _commands;
        private ToolBarInfoList _toolbars;

        /// <summary>
        /// Set while an area's frames enter or leave DockingFrames, so that inserted frames keep
        /// their present place.
        /// </summary>
        private bool _areaschanging;
        /// <summary>
        /// Set while the manager moves frames itself, so that the location and area child handlers
        /// leave stored places untouched.
        /// </summary>
        private bool _frameschanging;

        public DockManager() {
            _dockingAreas = new DockingAreaCollection(this);
            _dockingFrames = new DockingFrameCollection(this);
            _dockinfos = new StringDictionary<DockInfo>();
            _commands = new CommandList(this);
            _toolbars = new ToolBarInfoList(this);
            _activationfilter = new ActivationFilter(this);
        }

        public DockManager(IContainer container) : this() {
            container.Add(this);
        }

        protected override void Dispose(bool disposing) {
            // Unhooks the owner form's window before disposal, so its messages no longer pass
            // through this manager.
            _activationfilter.ReleaseHandle();
            base.Dispose(disposing);
        }

        private DockingArea GetAreaByGuid(string guid) {
            if (guid == null) return null;
            foreach (DockingArea area in _dockingAreas) {
                if (area.Guid == guid) return area;
            }
            return null;
        }

        private DockingFrame GetFrameByGuid(string guid) {
            if (guid == null) return null;
            foreach (DockingFrame frm in _dockingFrames) {
                if (frm.Guid == guid) return frm;
            }
            return null;
        }

        /// <summary>
        /// Picks the area a dragged frame would dock into, or null to float. Holding Ctrl always
        /// floats. The frame's current area is tried first, then areas in list order whose dock
        /// side the frame accepts. Each area's client rectangle is grown by 20 pixels on every
        /// side; for example, an area 200 wide at screen x 100 catches points from x 80 to x 320.
        /// </summary>
        private DockingArea GetAreaBeneath(Point screenpos, DockingFrame frm) {
            if ((Control.ModifierKeys & Keys.Control) != 0) return null;
            DockingArea prefparent = frm.Parent as DockingArea;
            if (prefparent != null) {
                Rectangle rc = prefparent.RectangleToScreen(Rectangle.Inflate(prefparent.ClientRectangle, 20, 20));
                if (rc.Contains(screenpos)) return prefparent;
            }
            foreach (DockingArea area in _dockingAreas) {
                if (frm.GetDockAccepted(area.Dock)) {
                    Rectangle rc = area.RectangleToScreen(Rectangle.Inflate(area.ClientRectangle, 20, 20));
                    if (rc.Contains(screenpos)) return area;
                }
            }
            return null;
        }

        /// <summary>
        /// A docked frame stores its area Guid and its PreferredLocation in that area; any other
        /// frame stores its top-left corner in screen coordinates with no area, meaning floating.
        /// </summary>
        private DockInfo CreateDockInfo(DockingFrame frame) {
            DockInfo info = new DockInfo();
            DockingArea area = frame.Parent as DockingArea;
            if (area != null) {
                info.DockGuid = area.Guid;
                info.Location = frame.PreferredLocation;
            } else {
                info.Location = frame.PointToScreen(Point.Empty);
            }
            return info;
        }

        /// <summary>
        /// The fallback place for a frame with no stored entry: the origin of the first area, or
        /// floating at the screen origin when no areas exist.
        /// </summary>
        private DockInfo CreateDefaultDockInfo() {
            DockInfo info = new DockInfo();
            if(_dockingAreas.Count > 0) {
                info.DockGuid = _dockingAreas[0].Guid;
                info.Location = Point.Empty;
            }
            return info;
        }

        /// <summary>
        /// Puts a frame at pos, which is in screen coordinates when area is null and in area client
        /// coordinates otherwise. A null area floats the frame under the owner form; the same area
        /// only updates its location and lays out again; another area gets the frame under
        /// suspended updates, so that the location and reparenting lay out once.
        /// </summary>
        private void TrackTo(Point pos, DockingFrame sender, DockingArea area) {
            if (area == null) {
                sender.FloatingForm.Location = pos;
                if (!sender.IsFloating) {
                    sender.MakeFloat(_ownerform);
                    sender.Show();
                }
            } else if (area == sender.Parent) {
                sender.PreferredLocation = pos;
                area.PerformLayout();
            } else {
                area.SuspendUpdates();
                sender.PreferredLocation = pos;
                sender.Parent = area;
                area.ResumeUpdates();
            }
        }

        public void SuspendUpdates() {
            foreach (DockingArea area in _dockingAreas) area.SuspendUpdates();
        }

        public void ResumeUpdates() {
            foreach (DockingArea area in _dockingAreas) area.ResumeUpdates();
        }

        /// <summary>
        /// Drag entry point: the area is chosen by the cursor position, not by screenpos, and
        /// screenpos is changed into that area's client coordinates before the move; this call does
        /// not set _frameschanging, so the location and area handlers record the new place.
        /// </summary>
        public void TrackTo(Point screenpos, DockingFrame sender) {
            if (sender == null) throw new ArgumentNullException("sender");
            DockingArea area = GetAreaBeneath(Cursor.Position, sender);
            if (area != null) screenpos = area.PointToClient(screenpos);
            TrackTo(screenpos, sender, area);
        }

        /// <summary>
        /// Seeds a starting place only for a frame with a Guid and no entry yet, so places that are
        /// already stored or loaded are never overwritten. An area with no Guid leaves the frame
        /// floating at location.
        /// </summary>
        public void SetDefaultDock(DockingFrame frame, Point location, DockingArea area) {
            if (frame == null || string.IsNullOrEmpty(frame.Guid) || _dockinfos.ContainsKey(frame.Guid)) return;
            DockInfo info = new DockInfo();
            info.Location = location;
            if (area != null && !string.IsNullOrEmpty(area.Guid)) {
                info.DockGuid = area.Guid;
            }
            _dockinfos[frame.Guid] = info;
        }

        /// <summary>
        /// Writes every stored place; any exception gives false instead of being thrown.
        /// </summary>
        public bool SaveDockInfos(XmlWriter wrt) {
            try {
                _dockinfos.WriteXml(wrt);
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Stored entries are replaced per key as the XML is read, and keys absent from the XML
        /// stay; a read that fails returns false and keeps entries read before the failure. Each
        /// frame with an entry is then moved there with _frameschanging set, so those moves do not
        /// rewrite the entries just loaded.
        /// </summary>
        public bool LoadDockInfos(XmlReader rdr) {
            try {
                _dockinfos.ReadXml(rdr);
            } catch {
                return false;
            }
            _frameschanging = true;
            foreach (DockingFrame frm in _dockingFrames) {
                if (frm.Guid != null && _dockinfos.ContainsKey(frm.Guid)) {
                    DockInfo info = _dockinfos[frm.Guid];
                    TrackTo(info.Location, frm, GetAreaByGuid(info.DockGuid));
                }
            }
            _frameschanging = false;
            return true;
        }

        public void CleanDockInfos() {
            // The keys are copied first because removing entries while enumerating the
            // dictionary's keys would throw. Entries with no frame of that Guid in DockingFrames
            // are dropped.
            List<string> remove = new List<string>(_dockinfos.Keys);
            foreach (string guid in remove) {
                if (GetFrameByGuid(guid) == null) _dockinfos.Remove(guid);
            }
        }



        public override ISite Site {
            get {
                return base.Site;
            }
            // At design time the root form of the designer host becomes the owner form; the field
            // is set directly, so no activation hook is attached there.
            set {
                base.Site = value;
                if (value != null) {
                    IDesignerHost host = (IDesignerHost)value.GetService(typeof(IDesignerHost));
                    if (host != null && host.RootComponent is Form) {
                        _ownerform = (Form)host.RootComponent;
                    }
                }
            }
        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Form OwnerForm {
            get { return _ownerform; }
            // Setting a new form re-hooks the activation filter onto it.
            set {
                if (value == _ownerform) return;
                _ownerform = value;
                _activationfilter.AssignHandle(value);
            }
        }
        
        [Browsable(false)]
        public bool HideFloats {
            get { return _hidefloats; }
            set {
                if (value == _hidefloats) return;
                _hidefloats = value;
                RaiseHideFloatsChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DockingFrameCollection DockingFrames {
            get { return _dockingFrames; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DockingAreaCollection DockAreas {
            get { return _dockingAreas; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(SearcherEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public CommandList Commands {
            get { return _commands; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolBarInfoList ToolBarInfos {
            get { return _toolbars; }
        }

        protected void RaiseHideFloatsChanged() {
            if (HideFloatsChanged != null) HideFloatsChanged(this, new EventArgs());
        }

        public event EventHandler HideFloatsChanged;
    }
}
