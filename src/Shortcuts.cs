using System.Windows.Forms;
using System.Collections.Generic;
using DockingFrames.CommandManager;

namespace DockingFrames
{
    /// <summary>Manages shortcuts.</summary>
    public static class Shortcuts
    {
        /// <summary>Determines whether a key combination is valid for specifying a shortcut.</summary>
        /// <param name="shortcut">The Key combination to validate.</param>
        /// <returns><c>true</c> if the key combination is valid for specifying a shortcut; otherwise, <c>false</c>. </returns>
        public static bool Valid( Keys shortcut ){
            // A shortcut needs at least one of Shift, Control or Alt, so plain typing is never
            // caught.
            return (shortcut & (Keys.Shift | Keys.Control | Keys.Alt)) != 0;
        }

        /// <summary>The registered shortcuts and the commands they trigger</summary>
        private static Dictionary<Keys, IClickCommand> __shortcuts = new Dictionary<Keys, IClickCommand>();
        /// <summary>The filter used to detect key presses</summary>
        private static ShortcutFilter _filter = null;

        /// <summary>
        /// The filter is removed before the table is emptied so no message reaches an empty table.
        /// </summary>
        internal static void Clear(){
            if( _filter != null ){
                Application.RemoveMessageFilter( _filter );
                _filter = null;
            }    
            __shortcuts.Clear();
        }

        /// <summary>
        /// A null value removes an existing shortcut. New entries are only added when the key
        /// combination is valid, but an existing key is replaced without that check.
        /// </summary>
        internal static void Set( IClickCommand value, Keys shortcut ){
            if( __shortcuts.ContainsKey( shortcut ) ){
                if( value == null )
                    __shortcuts.Remove( shortcut );
                else
                    __shortcuts[shortcut] = value;
            }
            else if( value != null && Valid( shortcut ) ){
                __shortcuts.Add( shortcut, value );
            }

            // The application filter is only installed while at least one shortcut exists, and
            // removed once the last one is gone.
            if( __shortcuts.Count > 0 && _filter == null ){
                Application.AddMessageFilter( _filter = new ShortcutFilter() );
            }
            else if( __shortcuts.Count == 0 && _filter != null ){
                Clear();
            }
        }

        /// <summary>Filter used to detect key presses.</summary>
        private class ShortcutFilter : IMessageFilter{
            /// <summary>Windows message: keydown.</summary>
            private const int WM_KEYDOWN = 0x0100;
            /// <summary>Windows message: syskeydown.</summary>
            private const int WM_SYSKEYDOWN = 0x0104;
            /// <summary>Windows message: keyup.</summary>
            private const int WM_KEYUP = 0x0101;
            /// <summary>Windows message: syskeyup.</summary>
            private const int WM_SYSKEYUP = 0x0105;

            /// <summary>Called by Windows when this application forwards a message.</summary>
            /// <param name="m">A message.</param>
            /// <returns><c>true</c> if no futher handling should exist for this <paramref name="m"/>.</returns>
            public bool PreFilterMessage(ref Message m) {
                // The key is built from the current modifiers combined with the virtual key code
                // in WParam, matching how shortcuts are stored.
                switch( m.Msg ){
                    case WM_KEYDOWN:
                    case WM_SYSKEYDOWN:
                        if( Keys.None != Control.ModifierKeys ){
                            if( __shortcuts.ContainsKey( Control.ModifierKeys | (Keys)m.WParam.ToInt32() ) ){
                                // Returning true stops the key from reaching the focused control,
                                // so the shortcut does not also type or trigger there.
                                __shortcuts[Control.ModifierKeys | (Keys)m.WParam.ToInt32()].DoClick();
                                return true;
                            }
                        }
                        break;
                    case WM_KEYUP:
                    case WM_SYSKEYUP:
                        if( Keys.None != Control.ModifierKeys ){
                            if( __shortcuts.ContainsKey( Control.ModifierKeys | (Keys)m.WParam.ToInt32() ) ){
                                // The key-up of a handled shortcut is swallowed as well, so
                                // controls never see a release without its press.
                                return true;
                            }
                        }                        
                        break;
                }
                return false;
            }
        }    
    }
}
