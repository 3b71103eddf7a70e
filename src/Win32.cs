/*
 * Collects Windows message identifiers as integer constants, named for the messages they match,
 * for comparison with incoming message codes.
 */
namespace DockingFrames {
    public class Win32 {
        public const int WM_ACTIVATEAPP = 28;
        public const int WM_LBUTTONDOWN = 513;
        public const int WM_LBUTTONUP = 514;
        public const int WM_MBUTTONDOWN = 519;
        public const int WM_MBUTTONUP = 520;
        public const int WM_MOUSELEAVE = 675;
        public const int WM_MOUSEMOVE = 512;
        public const int WM_NCACTIVATE = 134;
        public const int WM_NCLBUTTONDOWN = 161;
        public const int WM_NCLBUTTONUP = 162;
        public const int WM_NCMBUTTONDOWN = 167;
        public const int WM_NCMBUTTONUP = 168;
        public const int WM_NCPAINT = 133;
        public const int WM_NCRBUTTONDOWN = 164;
        public const int WM_RBUTTONDOWN = 516;
        public const int WM_NCRBUTTONUP = 165;
        public const int WM_RBUTTONUP = 517;
        public const int WM_THEMECHANGED = 794;

        /// <summary>
        /// The private constructor keeps the class from being instantiated, so it only holds
        /// constants.
        /// </summary>
        private Win32() { }
    }
}
