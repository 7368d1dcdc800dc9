/*
 * Wraps an IList<T>, routes its own changes through that list and raises CollectionChanged, so
 * observers see adds, inserts, replacements, removals and clears. Insert, Add and the indexer
 * setter first call ValidateItem, which rejects nulls and applies the DuplicateAction to items
 * already present. A rejected item is dropped and no event is raised. Reads, Count and enumeration
 * go straight to the wrapped list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FoundationLib.Common.Collections
{
    public class BoxedCollection<T> : IList<T>, INotifyCollectionChanged
    {
        /// <summary>
        /// The wrapped list. Every member reads and writes it directly, so changes made to it from
        /// outside raise no event.
        /// </summary>
        private IList<T> elements;
        private DuplicateAction duplicateAction;
        private NotifyCollectionChangedEventHandler collectionChanged;

        protected IList<T> Elements
        {
            get { return elements; }
            set { elements = value; }
        }

        protected DuplicateAction DuplicateAction
        {
            get { return duplicateAction; }
            set { duplicateAction = value; }
        }

        public BoxedCollection()
        {
            this.elements = new List<T>();
        }

        /// <summary>
        /// this() first builds a new List, which is then replaced by the caller's list. A null
        /// argument is stored as is and fails on first use.
        /// </summary>
        public BoxedCollection(IList<T> elements)
            : this()
        {
            this.elements = elements;
        }

        /// <summary>
        /// Validates the given item and checks the DuplicateAction to determine whether duplicate elements are allowed or not
        /// </summary>
        /// <param name="item">The element to validate before adding</param>
        /// <returns>A <see cref="bool"/> value indicating whether the item should be added or not</returns>
        protected virtual bool ValidateItem(T item)
        {
            // For a value-type T this test is always false, so only reference or nullable items
            // can be rejected here.
            if (item == null)
                throw new ArgumentNullException("item");

            // Duplicates are found with the wrapped list's equality. Any DuplicateAction other
            // than ThrowException or Ignore lets the duplicate in.
            if (this.Contains(item))
            {
                if (this.DuplicateAction == DuplicateAction.ThrowException)
                    throw new ArgumentException("The specified item is already contained in the collection.", "item");
                else if (this.DuplicateAction == DuplicateAction.Ignore)
                    return false;
            }

            return true;
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (collectionChanged != null)
            {
                collectionChanged(this, e);
            }
        }

        public virtual int IndexOf(T item)
        {
            return elements.IndexOf(item);
        }

        public virtual void Insert(int index, T item)
        {
            // A false result means the Ignore action dropped a duplicate, so nothing is inserted
            // and no event is raised.
            if (!ValidateItem(item)) return;

            elements.Insert(index, item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public virtual void RemoveAt(int index)
        {
            // The item is read before removal so the Remove event can report it. A bad index
            // throws here, before any change is made.
            var item = elements[index];
            elements.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        public virtual T this[int index]
        {
            get { return elements[index]; }
            set
            {
                // Contains checks the whole list, including the slot being replaced, so
                // reassigning an item to its own index counts as a duplicate. With ThrowException,
                // this[0] = a on [a] throws.
                if (!ValidateItem(value)) return;

                var oldItem = elements[index];
                elements[index] = value;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldItem, index));
            }
        }

        public virtual void Add(T item)
        {
            if (!ValidateItem(item)) return;

            elements.Add(item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        public virtual void Clear()
        {
            elements.Clear();
            // Reset carries no items, so handlers must re-read the collection.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public virtual bool Contains(T item)
        {
            // ValidateItem calls this, so an override also changes how duplicates are found.
            return elements.Contains(item);
        }

        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            elements.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return elements.Count; }
        }

        public virtual bool IsReadOnly
        {
            get { return elements.IsReadOnly; }
        }

        public virtual bool Remove(T item)
        {
            // Removal skips validation. The event fires only when something was removed, and it
            // carries no index.
            var removed = elements.Remove(item);

            if (removed)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            }

            return removed;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.elements.GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { this.collectionChanged += value; }
            remove { this.collectionChanged -= value; }
        }
    }
}
