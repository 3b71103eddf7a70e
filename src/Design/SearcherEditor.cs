using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Collections.Generic;

namespace DockingFrames.Design {
	/// <summary>
	/// A <see cref="SearcherEditor"/> can edit a list of <see cref="ISearcher"/>.<br>
	/// Overrides the following function:<br>
	/// <see cref="CollectionEditor.CreateNewItemTypes"/>
	/// </summary>
	public class SearcherEditor : CollectionEditor {
		/// <summary>
		/// Creates a new <see cref="SearcherEditor"/>.
		/// </summary>
		/// <param name="t">the type of the collection to edit</param>
		public SearcherEditor( Type t ) : base( t ){}

		/// <summary>
		/// Gets all non abstract subtypes of <code>t</code> which the type discovery service finds, or else the assembly of <code>t</code> holds.
		/// </summary>
		/// <param name="t">the type to search all non abstract subtypes</param>
		/// <returns>all non abstract subtypes</returns>
		/// <exception cref="ArgumentNullException">if <code>t</code> is null</exception>
		protected Type[] GetSubTypes( Type t ) {
			List<Type> ret = new List<Type>();
			AddSubTypes( ret, t );
			return ret.ToArray();
		}

		/// <summary>
		/// Adds all non abstract subtypes of <code>t</code> which the type discovery service finds, or else the assembly of <code>t</code> holds, to <code>ret</code>.
		/// </summary>
		/// <param name="ret">the list which is modified to contain the new types</param>
		/// <param name="t">the base type</param>
		/// <exception cref="ArgumentNullException">if one parameter is null</exception>
		protected void AddSubTypes( List<Type> ret, Type t ) {
			if( ret == null || t == null )
				throw new ArgumentNullException();

			// The type discovery service is available only while a designer host provides it, not
			// yet while the editor is made (Mono asks for the types in its constructor); without it
			// the assembly of t is searched.
			ITypeDiscoveryService service = Context == null ? null : (ITypeDiscoveryService)GetService( typeof(ITypeDiscoveryService) );
			// The true argument excludes types from global assembly cache assemblies, so only
			// project-local and referenced assemblies are searched.
			ICollection types = service == null ? t.Assembly.GetTypes() : service.GetTypes( t, true );

			foreach( Type type in types ){
				if( !type.IsAbstract && t.IsAssignableFrom( type ) ){
					ret.Add( type );
				}
			}
		}

		/// <summary>
		/// Gets the types of the items which the user can create.
		/// </summary>
		/// <returns>all non abstract subtypes of the collection's item type</returns>
		protected override Type[] CreateNewItemTypes() {
			return GetSubTypes( CollectionItemType );
		}
	}
}
