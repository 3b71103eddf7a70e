using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace DockingFrames{

    /// <summary>
    /// Free Space in a <see cref="ToolBarControl"/>
    /// </summary>
    public class ToolBarSpace : ToolBarControl, IToolBarSpanControl
    {
        /// <summary>
        /// The width of the extra space
        /// </summary>
        private int _length = 20;

        /// <summary>
        /// Calculates the size of this field
        /// </summary>
        /// <param name="constraint">maximal width of this field</param>
        /// <returns>the size</returns>
        public override Size GetPreferredSize( Size constraint )
        {
            // Only the length along the bar comes from _length; the cross size follows the
            // constraint, so the owner's size sets the thickness.
            if( Vertical ){
                return new Size( constraint.Width, _length );
            }
            else{
                return new Size( _length, constraint.Height );
            }
        }

        /// <summary>
        /// Tells this control's owner that this control should be stretched.
        /// </summary>
        public bool Stretch
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the length (width or height) of this space
        /// </summary>
        [DefaultValue(20)]
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                // Negative lengths are clamped to 0, and setting the current value does not
                // trigger a layout.
                value = Math.Max( value, 0 );
                if( value == _length )
                    return;

                _length = value;
                PerformLayout();
            }
        }
    }

}
