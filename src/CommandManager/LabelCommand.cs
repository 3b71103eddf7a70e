using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace DockingFrames.CommandManager{
	/// <summary>
	/// A simple command only showing a label, can be used as drop down content.
	/// </summary>
    [Designer( typeof( DockingFrames.Design.LabelCommandDesigner ) )]
	public class LabelCommand : Command{
        private string _text;
        private Image _image;

        public LabelCommand() : base() {
        }

        public override ToolBarCommandControl CreateInstance() {
            return new ToolBarLabel( this );
        }

        /// <summary>
        /// Text of the command, must be localized if a localized display is wished.
        /// </summary>
        [Localizable( true )]
        [DefaultValue( "" )]
		public string Text{
            get { return _text; }
            set {
                if (value == _text)
                    return;

                _text = value;
                // Text changes size as well, so both layout and paint are requested.
                Notify( UpdateType.Both ); 
            }
		}

        /// <summary>
        /// The icon shown in this command
        /// </summary>
        [DefaultValue( (string)null ), Localizable( true )]
        public Image Image {
            get { return _image; }
            set {
                if (value == _image)
                    return;

                _image = value;
                // Only a repaint; the image is assumed not to change the control's size.
                Notify( UpdateType.Paint );
            }
        }
    }
}
