using System;
using System.Collections.Generic;
using System.Linq;

namespace FoundationLib.Common.Collections
{
    /// <summary>
    /// A specialized list that not only contains items,
    /// but breaks up all of its items into separate groups
    /// identified by the key of the group.
    /// </summary>
    /// <typeparam name="TKey">The type of the group key</typeparam>
    /// <typeparam name="TElement">The type of the list element</typeparam>
    public class GroupedList<TKey, TElement> : IEnumerable<GroupedListItem<TKey, TElement>>
    {
        private List<GroupedListItem<TKey, TElement>> items;

        public GroupedList()
        {
            items = new List<GroupedListItem<TKey,TElement>>();
        }

        /// <summary>
        /// Groups keep the order their keys first arrived in; lookup is a linear scan using
        /// Object.Equals, so a null key is a key like any other.
        /// </summary>
        public void Add(TKey key, TElement element)
        {
            var item = items.Where(x => Object.Equals(x.Key, key)).FirstOrDefault();
            if (item != null)
                item.Add(element);
            else
                items.Add(new GroupedListItem<TKey, TElement>(key, new[] { element }));
        }

        /// <summary>
        /// Removes one occurrence from every group that holds the element; groups left empty are
        /// kept.
        /// </summary>
        public void Remove(TElement element)
        {
            var items = this.items.Where(x => x.Contains(element));
            // Lazy iteration works here because only the group lists change, not this.items.
            foreach (var item in items)
            {
                item.Remove(element);
            }
        }

        public IEnumerator<GroupedListItem<TKey, TElement>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>
    /// One group: a key fixed at construction plus its own list of elements.
    /// </summary>
    public class GroupedListItem<TKey, TElement> : IGrouping<TKey, TElement>
    {
        private TKey key;
        private List<TElement> elements;

        public GroupedListItem()
        {
            elements = new List<TElement>();
        }

        public GroupedListItem(TKey key)
            : this()
        {
            this.key = key;
        }

        public GroupedListItem(TKey key, IEnumerable<TElement> elements)
            : this(key)
        {
            // Copied, so later changes to the source sequence don't reach the group.
            this.elements.AddRange(elements);
        }

        public void Add(TElement element)
        {
            elements.Add(element);
        }

        public bool Remove(TElement element)
        {
            return elements.Remove(element);
        }

        public TKey Key
        {
            get { return key; }
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return elements.GetEnumerator();
        }
    }
}
