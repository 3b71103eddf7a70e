using System;
using System.Collections;

namespace DockingFrames{
	/// <summary>
	/// This class has been implemented for the same reason as <see cref="HeaderCollection"/>. This time to give
	/// the possibility to adopt windows.form.controls which are added to an <see cref="UserFrame"/>.
	/// </summary>
	public class UserFramePageCollection : IList {
		/// <summary>The owner of this collection</summary>
		private UserFrame _owner;

		/// <summary>
		/// Creates a new collection.
		/// </summary>
		/// <param name="owner">the one owning this collection</param>
		/// <exception cref="ArgumentNullException">if owner is null</exception>
		public UserFramePageCollection( UserFrame owner ){
			if( owner == null )
				throw new ArgumentNullException( "owner" );

			_owner = owner;
		}

		/// <summary>
		/// Adds a new page to the <see cref="UserFrame"/> which is the owner of this collection.
		/// </summary>
		/// <param name="value">the page to add</param>
		public void Add( UserFramePage value ){
			if( value == null )
				return;

			// The collection keeps no list of its own; a page is a member exactly while it is a
			// child control of the owner, so adding it to Controls is the whole operation.
			_owner.Controls.Add( value );
		}

		/// <summary>
		/// Adds all pages in the array to the <see cref="UserFrame"/> which is the owner of this collection.
		/// </summary>
		/// <param name="pages">the pages to add</param>
		public void AddRange( UserFramePage[] pages ){
			if( pages == null )
				return;

			// A null array is ignored silently, matching Add and Remove, which also treat null as
			// a no-op.
			_owner.Controls.AddRange( pages );
		}

		/// <summary>
		/// Removes a page from the collection.
		/// </summary>
		/// <param name="value">the page to remove</param>
		public void Remove( UserFramePage value ){
			if( value == null )
				return;

			_owner.Controls.Remove( value );
		}

		/// <summary>
		/// Removes the element at position <code>index</code>.
		/// </summary>
		/// <param name="index">the position of an element</param>
		public void RemoveAt( int index ){
			_owner.Controls.RemoveAt( index );
		}

		/// <summary>
		/// Removes all pages
		/// </summary>
		public void Clear(){
			_owner.Controls.Clear();
		}

		/// <summary>
		/// Gets the element at position <code>index</code>
		/// </summary>
		/// <param name="index">the position of an element</param>
		public UserFramePage this[ int index ]{
			// The cast assumes every child control of the owner is a UserFramePage; any other
			// control in Controls makes this throw InvalidCastException.
			get{ return (UserFramePage)_owner.Controls[index]; }
		}

		/// <summary>
		/// False
		/// </summary>
		public bool IsReadOnly {
			get {
				return false;
			}
		}

		/// <summary>
		/// Gets the element at the position <code>index</code>. Setting this value is not allowed
		/// and will throw a <code>NotSupportedException</code>.
		/// </summary>
		/// <exception cref="NotSupportedException">thrown when calling the setter</exception>
		object IList.this[int index]{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Inserting an element at a certain position is not supported, and will throw a
		/// <code>NotSupportedException</code>.
		/// </summary>
		/// <param name="index">the position of the new element</param>
		/// <param name="value">the new element</param>
		/// <exception cref="NotSupportedException">always thrown</exception>
		public void Insert( int index, object value ){
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removes <code>value</code> from the list if it is a <code>UserFramePage</code>.
		/// </summary>
		/// <param name="value">the value to remove</param>
		void IList.Remove( object value ){
			if( value is UserFramePage )
				Remove( (UserFramePage)value );
		}

		/// <summary>
		/// Checkes whether this collection has <code>value</code> as an element.
		/// </summary>
		/// <param name="value">another object</param>
		/// <returns>true if <code>value</code> is a <code>UserFramePage</code> and this collection contains <code>value</code></returns>
		public bool Contains( object value ){
			// Non-page objects answer false rather than throwing, so IList callers may probe with
			// any value.
			return value is UserFramePage && _owner.Controls.Contains( (UserFramePage)value );
		}

		/// <summary>
		/// Gets the index of <code>value</code>.
		/// </summary>
		/// <param name="value">an object</param>
		/// <returns>-1 if not found or value is not a <code>UserFramePage</code>, otherwise the index</returns>
		public int IndexOf( object value ){
			if( value is UserFramePage )
				return _owner.Controls.IndexOf( (UserFramePage)value );
			return -1;
		}

		/// <summary>
		/// Adds <code>value</code> to the end of this collection.
		/// </summary>
		/// <param name="value">a <code>UserFramePage</code></param>
		/// <returns>the position of <code>value</code></returns>
		/// <exception cref="ArgumentException">if value is not a UserFramePage</exception>
		int IList.Add( object value ){
			if( value is UserFramePage ){
				Add( (UserFramePage)value );
				// The index is looked up after adding instead of using Count - 1, so the result is
				// where Controls actually placed the page.
				return IndexOf( value );
			}
			// Only pages may enter through the untyped IList path; anything else, including null,
			// is rejected here.
			throw new ArgumentException( "value" );
		}

		/// <summary>
		/// alsways false
		/// </summary>
		public bool IsFixedSize {
			get{ return false; }
		}

		/// <summary>
		/// false
		/// </summary>
		public bool IsSynchronized {
			get{ return false; }
		}

		/// <summary>
		/// Gets the number of elements in this collection.
		/// </summary>
		public int Count {
			// This counts all child controls of the owner, not only pages.
			get{ return _owner.Controls.Count; }
		}

		/// <summary>
		/// Copies the content of this collection to <code>array</code>. 
		/// </summary>
		/// <param name="array">to copy to</param>
		/// <param name="index">the start position</param>
		public void CopyTo( Array array, int index ){
			if( index < 0 )
				throw new ArgumentOutOfRangeException( "index" );

			_owner.Controls.CopyTo( array, index );
		}

		/// <summary>
		/// Gets this collection.
		/// </summary>
		public object SyncRoot{
			get{ return this; }
		}

		/// <summary>
		/// Gets an enumerator
		/// </summary>
		/// <returns>an enumerator</returns>
		public IEnumerator GetEnumerator(){
			// Enumerates the owner's Controls directly, so changing the owner's children while
			// enumerating affects this enumeration.
			return _owner.Controls.GetEnumerator();
		}
	}
}
