using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace DockingFrames.Design{
	/// <summary>
	/// Allows a designer of an <code>IToolBar</code> to add new items to the bar at design-time,
	/// such that the items are saved by the designer and the adding can be undone.
	/// </summary>
	public class DesignerSubAdder : IDisposable{
		
		/** the designer of the bar */
		private ComponentDesigner _designer;
		/** the base type of all items that can be added */
		private Type _itemType;
		
		/// <summary>
		/// Invoked each time an item is about to be added.
		/// </summary>
		public event EventHandler AddingSubItem;
		
		/// <summary>
		/// Invoked each time an item has been added.
		/// </summary>
		public event EventHandler AddedSubItem;
		
		/// <summary>
		/// Creates a new adder.
		/// </summary>
		/// <param name="designer">the designer of the bar, must already be initialized</param>
		/// <param name="itemType">the base type of all items that can be added</param>
		public DesignerSubAdder( ComponentDesigner designer, Type itemType ){
			_designer = designer;
			_itemType = itemType;
		}
		
		/// <summary>
		/// Releases the designer.
		/// </summary>
		public void Dispose(){
			_designer = null;
		}
		
		/// <summary>
		/// Gets a service of the designer host.
		/// </summary>
		/// <param name="type">the type of the service</param>
		/// <returns>the service or null</returns>
		private object GetService( Type type ){
			return _designer.Component.Site.GetService( type );
		}
		
		/// <summary>
		/// Creates a new item of type <code>type</code> and adds it to the bar, all in one transaction.
		/// </summary>
		/// <param name="type">the type of the new item, a subtype of <code>ToolBarControl</code></param>
		public void AddItem( Type type ){
			IToolBar bar = (IToolBar) _designer.Component;
			IDesignerHost host = (IDesignerHost) GetService( typeof( IDesignerHost ) );
			IComponentChangeService changes = (IComponentChangeService) GetService( typeof( IComponentChangeService ) );
			MemberDescriptor member = TypeDescriptor.GetProperties( bar )["ToolBarControls"];
			
			using( DesignerTransaction trans = host.CreateTransaction( "Add " + type.Name ) ){
				if( AddingSubItem != null )
					AddingSubItem( this, EventArgs.Empty );
				
				changes.OnComponentChanging( bar, member );
				ToolBarControl item = (ToolBarControl) host.CreateComponent( type );
				bar.ToolBarControls.Add( item );
				changes.OnComponentChanged( bar, member, null, null );
				
				if( AddedSubItem != null )
					AddedSubItem( this, EventArgs.Empty );
				
				trans.Commit();
			}
		}
		
		/// <summary>
		/// Adds a verb "Add ..." for each type of item that can be created.
		/// </summary>
		/// <param name="verbs">the list to add the verbs to</param>
		public void AppendVerbs( DesignerVerbCollection verbs ){
			ITypeDiscoveryService service = (ITypeDiscoveryService) GetService( typeof( ITypeDiscoveryService ) );
			ICollection types;
			if( service != null )
				types = service.GetTypes( _itemType, true );
			else
				types = _itemType.Assembly.GetTypes();
			
			foreach( Type type in types ){
				if( type.IsPublic && !type.IsAbstract && _itemType.IsAssignableFrom( type ) && type.GetConstructor( Type.EmptyTypes ) != null ){
					Type add = type;
					verbs.Add( new DesignerVerb( "Add " + type.Name, delegate( object sender, EventArgs e ){ AddItem( add ); } ) );
				}
			}
		}
	}
}
