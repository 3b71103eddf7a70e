using System.Windows.Forms;

namespace DockingFrames {
	/// <summary>
	/// the window of a floating <see cref="T:DockingFrames.Frame"/>
	/// </summary>
	/// The window has no caption or border of its own, the frame draws them. It is not
	/// shown in the taskbar and is placed only through its location.
	public class FloatingForm : Form {
		/// <summary>
		/// the class style that gives a window a shadow
		/// </summary>
		private const int CS_DROPSHADOW = 0x20000;
		private bool _dropshadow;
		/// <summary>
		/// true when the window hid without an owner
		/// </summary>
		private bool _hidownerless;
		public FloatingForm() {
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
		}
		protected override void SetVisibleCore( bool value ) {
			// Under Mono a window whose owner was taken away, as a menu does when it hides, stays
			// under a hidden parent; a new handle makes it a top-level window again. A window that
			// keeps its owner keeps its handle, and the frame in it keeps its controls' windows.
			if( value && !Visible && IsHandleCreated && _hidownerless && Owner != null ) {
				RecreateHandle();
			}
			if( !value && Visible ) {
				_hidownerless = Owner == null;
			}
			base.SetVisibleCore( value );
		}
		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				if( _dropshadow ) {
					cp.ClassStyle |= CS_DROPSHADOW;
				}
				return cp;
			}
		}
		/// <summary>
		/// gets or sets a value indicating the window casts a shadow
		/// </summary>
		public bool DropShadow {
			get {
				return _dropshadow;
			}
			set {
				if( value == _dropshadow ) {
					return;
				}
				_dropshadow = value;
				if( IsHandleCreated ) {
					RecreateHandle();
				}
			}
		}
	}
}
