using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;
using System.ComponentModel;

namespace DockingFrames.Design {
	/// <summary>
	/// Designer for the <code>UserFrame</code> type.
	/// </summary>
	public class UserFrameDesigner : DocumentDesigner {
		private UserFrame _owner;
		
		/// <inheritDoc/>
		public override void Initialize( IComponent component ) {
			UserFrame frame = (UserFrame)component;
			// The owner is stored before base.Initialize, because the base may call back into
			// GetHitTest or AssociatedComponents, which read it.
			_owner = frame;
			base.Initialize( component );
			
			ISelectionService selserv = (ISelectionService)GetService( typeof( ISelectionService ) );
			selserv.SelectionChanged += new EventHandler( selserv_SelectionChanged );
			
			// A frame with no Guid gets a fresh one, so each new frame carries a distinct id.
			if( string.IsNullOrEmpty( frame.Guid ) )
				frame.Guid = Guid.NewGuid().ToString();
		}
		
		/// <inheritDoc/>
		protected override void Dispose( bool disposing ) {
			// Unhooks the handler from Initialize so a disposed designer no longer reacts to
			// selection changes.
			ISelectionService selserv = (ISelectionService)GetService( typeof( ISelectionService ) );
			selserv.SelectionChanged -= new EventHandler( selserv_SelectionChanged );
			
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Gets or sets the first element of the selection.
		/// </summary>
		private object SelectedComponent {
			get{
				ISelectionService selserv = (ISelectionService)GetService( typeof( ISelectionService ) );
				return selserv.PrimarySelection;
			}
			set{
				ISelectionService selserv = (ISelectionService)GetService( typeof( ISelectionService ) );
				// Replaces the whole selection with just this one value.
				System.Collections.ArrayList selection = new System.Collections.ArrayList();
				selection.Add( value );
				selserv.SetSelectedComponents( selection, SelectionTypes.Replace ); 
			}
		}
		
		/// <summary>
		/// Gets the first container containing the object <code>obj</code>, which is a <code>UserFramePage</code>. 
		/// </summary>
		/// <param name="obj">the object to search the container for</param>
		/// <returns>the page containing the object, or null</returns>
		private UserFramePage GetContainingPage( object obj ) {
			Control ctrl = obj as Control;
			// Walk up the parent chain; a non-control or a control outside any page gives null.
			while( ctrl != null && !(ctrl is UserFramePage) ) {
				ctrl = ctrl.Parent;
			}
			return (UserFramePage) ctrl;
		}
		
		/// <inheritDoc/>
		protected override void OnPaintAdornments( PaintEventArgs pe ) {
		}
		
		/// <summary>
		/// Invoked each time when the selection has changed.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void selserv_SelectionChanged( object sender, EventArgs e ) {
			ISelectionService selserv = (ISelectionService)GetService( typeof( ISelectionService ) );
			
			// The first selected object that lies inside one of this frame's own pages switches
			// the shown tab, so selecting a child control brings its page forward.
			foreach( object obj in selserv.GetSelectedComponents() ) {
				UserFramePage page = GetContainingPage( obj );
				if( page != null && page.Owner == _owner ) {
					_owner.SelectedPage = page;
					break;
				}
			}
		}
		
		/// <inheritDoc/>
		public override System.Collections.ICollection AssociatedComponents {
			get {
				return  _owner.Controls;
			}
		}
		
		/// <inheritDoc/>
		protected override bool GetHitTest( Point point ) {
			// Hits are only accepted while the frame itself is selected, and only within its core
			// rectangle; otherwise clicks pass to the designer.
			point = Control.PointToClient( point ); 
			if( _owner.ClientRectangle.Contains( point ) ) {
				if( SelectedComponent == Control )
					return _owner.CoreRectangle.Contains( point );
				return false;
			}
			return false;
		}
		
		/// <inheritDoc/>
		protected override void OnDragOver( DragEventArgs de ) {
			// Dropping controls onto the frame directly is refused; controls belong on its pages.
			de.Effect = DragDropEffects.None;
		}
		
		/// <inheritDoc/>
		protected override void OnDragDrop( DragEventArgs de ) {
			de.Effect = DragDropEffects.None;
		}
		
		/// <summary>
		/// Invoked when the user clicks on <code>Add tab</code>.
		/// </summary>
		/// <param name="sender">the object that received the event</param>
		/// <param name="e">additional arguments, can be null</param>
		private void OnAddTab( object sender, EventArgs e ) {
			MemberDescriptor member = TypeDescriptor.GetProperties( Component )["Controls"];
			IDesignerHost host = (IDesignerHost) GetService( typeof( IDesignerHost ) );
			
			// One transaction makes the new page a single undo step; ComponentChanging and
			// ComponentChanged wrap the Controls change so it is serialized.
			using( DesignerTransaction trans = host.CreateTransaction( "TabAdded" ) ) {
				RaiseComponentChanging( member );
				UserFramePage newPage = (UserFramePage) host.CreateComponent( typeof( UserFramePage ) );
				// Captions number from the page count.
				newPage.Caption = "TabPage" + (_owner.Controls.Count+1);
				_owner.Controls.Add( newPage );
				RaiseComponentChanged( member, null, null );
				trans.Commit();
			}
		}
		
		/// <inheritDoc/>
		public override DesignerVerbCollection Verbs {
			get {
				return new DesignerVerbCollection( new DesignerVerb[]{ new DesignerVerb( "Add Tab", new EventHandler( OnAddTab ) ) } );
			}
		}
	}
}
