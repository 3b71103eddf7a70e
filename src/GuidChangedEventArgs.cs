/*
 * Carries the Guid a frame or area had before a change and the one it has after; either may be
 * null.
 */
using System;

namespace DockingFrames {
    public class GuidChangedEventArgs : EventArgs {
        private string _oldguid;
        private string _newguid;

        public GuidChangedEventArgs(string oldguid, string newguid) {
            _oldguid = oldguid;
            _newguid = newguid;
        }

        public string OldGuid {
            get { return _oldguid; }
        }

        public string NewGuid {
            get { return _newguid; }
        }
    }
}
