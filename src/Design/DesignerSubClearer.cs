using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace DockingFrames.Design{
	/// <summary>
	/// Allows a designer of an <code>IToolBar</code> to remove all items of the bar at design-time.
	/// Only items that belong to the designed container are removed, items the designer added
	/// itself stay.
	/// </summary>
	public class DesignerSubClearer : IDisposable{
		
		/** the designer of the bar */
		private ComponentDesigner _designer;
		
		/// <summary>
		/// Creates a new clearer.
		/// </summary>
		/// <param name="designer">the designer of the bar, must already be initialized</param>
		public DesignerSubClearer( ComponentDesigner designer ){
			_designer = designer;
		}
		
		/// <summary>
		/// Releases the designer.
		/// </summary>
		public void Dispose(){
			_designer = null;
		}
		
		/// <summary>
		/// Adds the verb "Clear" which removes all items.
		/// </summary>
		/// <param name="verbs">the list to add the verb to</param>
		public void AppendVerbs( DesignerVerbCollection verbs ){
			verbs.Add( new DesignerVerb( "Clear", new EventHandler( Clear_Click ) ) );
		}
		
		/// <summary>
		/// Invoked each time the user clicks on <code>Clear</code>, destroys all items of the bar in one transaction.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void Clear_Click( object sender, EventArgs e ){
			IToolBar bar = (IToolBar) _designer.Component;
			ISite site = _designer.Component.Site;
			IDesignerHost host = (IDesignerHost) site.GetService( typeof( IDesignerHost ) );
			IComponentChangeService changes = (IComponentChangeService) site.GetService( typeof( IComponentChangeService ) );
			MemberDescriptor member = TypeDescriptor.GetProperties( bar )["ToolBarControls"];
			
			using( DesignerTransaction trans = host.CreateTransaction( "Clear" ) ){
				changes.OnComponentChanging( bar, member );
				
				// Copy first: a destroyed item removes itself from the bar.
				ToolBarControl[] items = new ToolBarControl[ bar.ToolBarControls.Count ];
				((ICollection) bar.ToolBarControls).CopyTo( items, 0 );
				foreach( ToolBarControl item in items ){
					if( item.Site != null && item.Site.Container == host.Container )
						host.DestroyComponent( item );
				}
				
				changes.OnComponentChanged( bar, member, null, null );
				trans.Commit();
			}
		}
	}
}
