using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics.Contracts;

namespace FoundationLib.Common.Collections
{
    /// <summary>
    /// Provides a wrapper around collections of items
    /// providing paging functionality
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PagedList<T> : IEnumerable<T>
    {
        /// <summary>
        /// Holds only the current page; for queryable sources it stays a deferred query that runs
        /// on each enumeration.
        /// </summary>
        private IEnumerable<T> items;
        private int totalItemCount;
        private int pageIndex;
        private int pageSize;

        #region Constructors

        /// <summary>
        /// Creates a new instance of the PagedList type
        /// </summary>
        /// <param name="pageItems"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="totalItemCount"></param>
        public PagedList(IEnumerable<T> pageItems, int pageIndex, int pageSize, int totalItemCount)
        {
            this.items = pageItems;
            this.pageIndex = pageIndex;
            this.pageSize = pageSize;
            this.totalItemCount = totalItemCount;
        }

        /// <summary>
        /// Creates a new instance of the PagedList type
        /// </summary>
        /// <param name="pageItems"></param>
        /// <param name="page"></param>
        /// <param name="totalItemCount"></param>
        public PagedList(IEnumerable<T> pageItems, PagingOptions page, int totalItemCount)
        {
            this.items = pageItems;
            this.pageIndex = page.Index;
            this.pageSize = page.Size;
            this.totalItemCount = totalItemCount;
        }

        #endregion

        #region Public Properties

        public IEnumerable<T> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Gets the start index
        /// </summary>
        public Int32 StartIndex
        {
            // One-based position of the first item, e.g. page 3 of size 10 gives 21.
            get { return (this.pageIndex - 1) * this.pageSize + 1; }
        }

        /// <summary>
        /// Gets the end index
        /// </summary>
        public Int32 EndIndex
        {
            get
            {
                // The last page is capped at the total, e.g. 25 items with page 3 of size 10 gives
                // 25 rather than 30.
                if (this.totalItemCount <= this.pageIndex * this.pageSize)
                    return this.totalItemCount;

                return this.pageIndex * this.pageSize;
            }
        }

        /// <summary>
        /// Gets the total page count
        /// </summary>
        public Int32 TotalPageCount
        {
            // Rounds up so a partial page counts, e.g. 25 items at size 10 gives 3; a size of zero
            // produces a double infinity that is then cast to int.
            get { return (int)Math.Ceiling(this.totalItemCount / (double)(this.pageSize)); }
        }

        /// <summary>
        /// Gets the total item count
        /// </summary>
        public Int32 TotalItemCount
        {
            get { return this.totalItemCount; }
        }

        /// <summary>
        /// Gets the page index
        /// </summary>
        public Int32 PageIndex
        {
            get { return this.pageIndex; }
        }

        /// <summary>
        /// Gets the page size
        /// </summary>
        public Int32 PageSize
        {
            get { return this.pageSize; }
        }

        #endregion

        #region Static PageList Factory Methods

        /// <summary>
        /// Creates a paginated list for a collection of items
        /// </summary>
        /// <param name="unpagedItems"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static PagedList<T> Create(IEnumerable<T> unpagedItems, int pageIndex, int pageSize)
        {
            // Page indexes are one-based; zero or negative values are clamped to the first page.
            if (pageIndex < 1)
                pageIndex = 1;

            int offset = (pageIndex - 1) * pageSize;

            try
            {
                // Deferred, so only Count() can throw here; errors during later enumeration of the
                // page escape this catch.
                IEnumerable<T> pageItems = unpagedItems.Skip(offset)
                    .Take(pageSize);

                // Enumerates the whole source a second time, once for the count and again when the
                // page is read.
                int totalItemCount = unpagedItems.Count();

                return new PagedList<T>(pageItems, pageIndex, pageSize, totalItemCount);
            }
            catch (Exception ex)
            {
                // A failure is raised, so that it is not taken for an empty page.
                throw new InvalidOperationException("Could not count the items to page.", ex);
            }
        }

        /// <summary>
        /// Creates a paginated list for a Linq query
        /// </summary>
        /// <param name="unpagedItems"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static PagedList<T> Create(IQueryable<T> unpagedItems, int pageIndex, int pageSize)
        {
            if (pageIndex < 1)
                pageIndex = 1;

            int offset = (pageIndex - 1) * pageSize;

            try
            {
                IQueryable<T> pageItems = unpagedItems
                    .Skip(offset)
                    .Take(pageSize);

                // Issues a separate count query over the unpaged source.
                int totalItemCount = unpagedItems.Count();

                return new PagedList<T>(pageItems, pageIndex, pageSize, totalItemCount);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Could not count the items to page.", ex);
            }
        }

        /// <summary>
        /// Delegates paging to an abstract interface
        /// 
        /// The purpose is to delegate paging to a data-source that may not
        /// natively support iQueryable or IEnumerable. For example, services
        /// communicating over a non-odata http api
        /// </summary>
        /// <param name="resolver"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static PagedList<T> Create(IPageResolver<T> resolver, int pageIndex, int pageSize)
        {
            // The resolver's index and size are stored unchanged, with no clamping of the index.
            return new PagedList<T>(resolver.GetPageItems(pageIndex, pageSize), pageIndex, pageSize, resolver.TotalItemCount);
        }

        #endregion

        #region IEnumerable<T>

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion
    }
}
