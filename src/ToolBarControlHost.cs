using System;
using System.Windows.Forms;
using System.Drawing;
namespace DockingFrames {
    /// <summary>
    /// A toolbar that shows an arbitrary control as item host
    /// </summary>
    public abstract class ToolBarControlHost<T> : ToolBarControl where T : Control, new() {
        #region Fields
        private T _control;
        #endregion
        /// <summary>
        /// Creates a new toolbar and its hosted control. In addition
        /// signs up some events for sharing size and enabled state between the toolbar and its host item.
        /// </summary>
        public ToolBarControlHost() {
            // new() creates the hosted control here. This class owns it and disposes it in
            // Dispose.
            _control = new T();
            _control.SizeChanged += new EventHandler( _control_SizeChanged );
            _control.HandleCreated += new EventHandler( _control_HandleCreated );
        }

        protected override void Dispose( bool disposing ) {
            if( disposing && _control != null ) {
                // The handlers are detached first so that disposing the control cannot call back
                // into this toolbar.
                _control.SizeChanged -= new EventHandler( _control_SizeChanged );
                _control.HandleCreated -= new EventHandler( _control_HandleCreated );
                _control.Dispose();
                _control = null;
            }

            base.Dispose( disposing );
        }

        private void _control_HandleCreated( object sender, EventArgs e ) {
            // Enabled is set again once the handle exists, and the control is always disabled in
            // design mode so it does not take designer input.
            _control.Enabled = this.Enabled && !this.DesignMode;
        }

        protected override void OnOwnerChanged( EventArgs e ) {
            // The control is parented directly to the owning ToolBar; if the owner is not a
            // ToolBar, the control has no parent.
            if( _control != null )
                _control.Parent = Owner as ToolBar;

            base.OnOwnerChanged( e );
        }

        private void _control_SizeChanged( object sender, EventArgs e ) {
            this.PerformLayout();
        }

        /// <summary>
        /// The hosted control always takes the toolbar item's bounds, so the two stay on top of
        /// each other.
        /// </summary>
        protected override bool SetBoundsCore( Rectangle newbounds ) {
            if( _control != null ) {
                _control.SetBounds( newbounds.X, newbounds.Y, newbounds.Width, newbounds.Height );
            }
            return base.SetBoundsCore( newbounds );
        }

        protected override void OnVisibleChanged( EventArgs e ) {
            if( _control != null ) {
                _control.Visible = this.Visible;
            }
            base.OnVisibleChanged( e );
        }

        protected override void OnEnabledChanged( EventArgs e ) {
            if( _control != null ) {
                _control.Enabled = this.Enabled && !this.DesignMode;
            }
            base.OnEnabledChanged( e );
        }
        #region Properties
        /// <summary>
        /// Gets the item that is shown as host
        /// </summary>
        protected T Control {
            get { return _control; }
        }
        #endregion
    }
}
