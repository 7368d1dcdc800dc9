/*
 * A BoxedCollection that also holds a reference to its owning container, and keeps the base's
 * validation and change events.
 */
using System.Collections.Generic;

namespace FoundationLib.Common.Collections
{
    public class AggregateCollection<TRef, TItem> : BoxedCollection<TItem>
    {
        private TRef container;

        public TRef Container
        {
            get { return this.container; }
            protected set { this.container = value; }
        }

        public AggregateCollection()
            : base()
        { }

        public AggregateCollection(TRef container)
            : this()
        {
            this.container = container;
        }

        /// <summary>
        /// Elements replaces the empty List made by the base constructor with the caller's list,
        /// which is then wrapped, not copied.
        /// </summary>
        public AggregateCollection(TRef container, IList<TItem> elements)
            : this(container)
        {
            Elements = elements;
        }
    }
}
