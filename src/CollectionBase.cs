using System;
using System.Collections;

namespace DockingFrames {
	/// <summary>
	/// A base implementation of a collection with typed items
	/// </summary>
	/// <typeparam name="TOwner">owner of a collection</typeparam>
	/// <typeparam name="TItem">items stored in one instance of the collection</typeparam>
	public class CollectionBase<TOwner, TItem>:System.Collections.CollectionBase {
        private TOwner _owner;

        /// <summary>
        /// Create a new instance
        /// </summary>
        /// <param name="owner">Owner that manages this collection</param>
        public CollectionBase(TOwner owner) {
            // Every collection needs an owner; the event hooks in subclasses dereference it.
            if (owner == null)
                throw new ArgumentNullException("owner");
            _owner = owner;
        }

		/// <summary>
		/// Add a new element
		/// </summary>
		/// <param name="value">Value to add to the collection</param>
		public void Add(TItem value) {
			List.Add(value);
		}
	
		/// <summary>
		/// Add multiple items to this collection. The items are checked for duplicates
		/// </summary>
		/// <param name="values">values to add</param>
		public void AddRange(TItem[] values) {
			// A null array adds nothing and raises neither OnAddRange nor OnAddRangeComplete.
			if (values == null) return;
            OnAddRange(values);
			
			foreach(TItem value in values) {
				// Items already in the list are skipped, including duplicates within the same
				// array after their first copy.
				if (!InnerList.Contains(value)) {
                    OnValidate(value);
                    // Items bypass List so that one OnAddRangeComplete follows the batch, while
                    // OnValidate, OnInsert and OnInsertComplete still run for each item.
                    OnInsert(InnerList.Count, value);
					InnerList.Add(value);
                    OnInsertComplete(InnerList.Count - 1, value);
				}
			}

            OnAddRangeComplete(values);
        }
	
		/// <summary>
		/// Insert an element
		/// </summary>
		/// <param name="index">position where to insert the element</param>
		/// <param name="value">value to insert</param>
		public void Insert(int index, TItem value) {
			List.Insert(index, value);
		}
	
		/// <summary>
		/// Remove an element from the collection
		/// </summary>
		/// <param name="value">value to remove</param>
		public void Remove(TItem value) {
			List.Remove(value);
		}

		/// <summary>
		/// Get current item at a given index or set a new one
		/// </summary>
		public TItem this[int index] {
			get {
				return (TItem)List[index];
			}
			set {
                // Assignment goes to Set with the current item, and the base Set throws, so the
                // indexer is read-only unless a subclass overrides Set.
                Set(index, (TItem)List[index], value);
			}
		}
	
		/// <summary>
		/// Get the index of a given item
		/// </summary>
		/// <param name="value">current item</param>
		/// <returns>position of the given item or -1 if it wasn't found</returns>
		public int IndexOf(TItem value) {
			return List.IndexOf(value);
		}
	
		/// <summary>
		/// Determines whether the current item is part of this collection
		/// </summary>
		/// <param name="value">current item</param>
		/// <returns>true if the item is part of this collection</returns>
		public bool Contains(TItem value) {
			return List.Contains(value);
		}

        /// <summary>
        /// Get the object that manages this collection
        /// </summary>
        protected TOwner Owner {
            get {
                return _owner;
            }
        }

        /// <summary>
        /// Throws unless overridden, so item replacement is off by default.
        /// </summary>
        protected virtual void Set(int index, TItem olditem, TItem newitem) {
            throw new NotSupportedException();
        }

        protected virtual void OnAddRange(TItem[] values) {
        }

        protected virtual void OnAddRangeComplete(TItem[] values) {
        }
    }
}
