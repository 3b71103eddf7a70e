using System.Drawing;

namespace DockingFrames.Properties {
    /// <summary>
    /// The images of the library. The art is a blank placeholder: each image is a new, empty
    /// 16x16 bitmap, and every get returns a new one, since its users dispose their image.
    /// </summary>
    internal class Resources {
        private Resources() { }

        /// <summary>
        /// Image of the button that shows the previous page of a <see cref="UserFrame"/>.
        /// </summary>
        internal static Bitmap navigate_left {
            get { return new Bitmap( 16, 16 ); }
        }

        /// <summary>
        /// Image of the button that shows the next page of a <see cref="UserFrame"/>.
        /// </summary>
        internal static Bitmap navigate_right {
            get { return new Bitmap( 16, 16 ); }
        }

        /// <summary>
        /// Image of the designer's button that adds a new item to a <see cref="ToolBar"/>.
        /// </summary>
        internal static Bitmap newitem {
            get { return new Bitmap( 16, 16 ); }
        }

        /// <summary>
        /// Default image of a new command.
        /// </summary>
        internal static Bitmap image {
            get { return new Bitmap( 16, 16 ); }
        }
    }
}
