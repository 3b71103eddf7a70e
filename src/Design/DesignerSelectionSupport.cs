using System;
using System.ComponentModel.Design;

namespace DockingFrames.Design{
	/// <summary>
	/// Gives a designer access to the selection of the designer host, allows to read and to
	/// change the selected component and to be informed when the selection changes.
	/// </summary>
	public class DesignerSelectionSupport : IDisposable{
		
		/** the service that holds the selection */
		private ISelectionService _service;
		
		/// <summary>
		/// Invoked each time the selection changed.
		/// </summary>
		public event EventHandler SelectionChanged;
		
		/// <summary>
		/// Creates a new support for the selection of the designer <code>designer</code>.
		/// </summary>
		/// <param name="designer">the designer whose host holds the selection, must already be initialized</param>
		public DesignerSelectionSupport( ComponentDesigner designer ){
			_service = (ISelectionService) designer.Component.Site.GetService( typeof( ISelectionService ) );
			_service.SelectionChanged += new EventHandler( Service_SelectionChanged );
		}
		
		/// <summary>
		/// Stops listening to the selection.
		/// </summary>
		public void Dispose(){
			if( _service != null ){
				_service.SelectionChanged -= new EventHandler( Service_SelectionChanged );
				_service = null;
			}
		}
		
		/// <summary>
		/// Gets or sets the first element of the selection, setting replaces the whole selection
		/// with just this one object.
		/// </summary>
		public object PrimarySelection{
			get{
				return _service.PrimarySelection;
			}
			set{
				_service.SetSelectedComponents( new object[]{ value }, SelectionTypes.Replace );
			}
		}
		
		/// <summary>
		/// Invoked each time the selection of the service changed.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void Service_SelectionChanged( object sender, EventArgs e ){
			if( SelectionChanged != null )
				SelectionChanged( this, e );
		}
	}
}
