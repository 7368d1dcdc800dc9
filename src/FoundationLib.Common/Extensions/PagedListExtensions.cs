using System.Collections.Generic;
using System.Linq;
using FoundationLib.Common.Collections;

namespace FoundationLib.Common.Extensions
{
    /// <summary>
    /// Expose paging functionality over <see cref="IEnumerable{TEntity}" /> and <see cref="IQueryable{TEntity}" />.
    /// </summary>
    public static class PagedListExtensions
    {
        /// <summary>
        /// Computes a <see cref="PagedList{TEntity}"/> for the specified <paramref name="pageSize"/>.
        /// </summary>
        /// <typeparam name="T">the type of the items in the collection.</typeparam>
        /// <param name="unpagedItems">the collection containing all entities.</param>
        /// <param name="pageIndex">the page for which to compute the <see cref="PagedList{TEntity}"/>.</param>
        /// <param name="pageSize">the maximum number of entities that can be present on a page.</param>
        /// <returns>a <see cref="PagedList{TEntity}" /> for the specified <paramref name="pageIndex" />.</returns>
        public static PagedList<T> ToPagedList<T>(this IEnumerable<T> unpagedItems, int pageIndex, int pageSize)
        {
            return PagedList<T>.Create(unpagedItems, pageIndex, pageSize);
        }

        /// <summary>
        /// Computes a <see cref="PagedList{TEntity}"/> for the specified <paramref name="pageSize"/>.
        /// </summary>
        /// <typeparam name="T">the type of the items in the queryable collection.</typeparam>
        /// <param name="unpagedItems">the queryable collection of all entities.</param>
        /// <param name="pageIndex">the page for which to compute the <see cref="PagedList{TEntity}"/>.</param>
        /// <param name="pageSize">the maximum number of entities that can be present on a page.</param>
        /// <returns>a <see cref="PagedList{TEntity}" /> for the specified <paramref name="pageIndex" />.</returns>
        public static PagedList<T> ToPagedList<T>(this IQueryable<T> unpagedItems, int pageIndex, int pageSize)
        {
            // Chosen over the IEnumerable overload whenever the static type is IQueryable. Cast to
            // IEnumerable to get the other one.
            return PagedList<T>.Create(unpagedItems, pageIndex, pageSize);
        }

        /// <summary>
        /// Computes a <see cref="PagedList{TEntity}"/> for the specified <paramref name="pageSize"/> to account for paging in a database.
        /// </summary>
        /// <typeparam name="T">the type of the items in the collection</typeparam>
        /// <param name="pagedItems">the one-page collection containing all entities.</param>
        /// <param name="pageIndex">the page for which to compute the <see cref="PagedList{TEntity}"/></param>
        /// <param name="pageSize">the maximum number of entities that can be present on a page.</param>
        /// <param name="totalItemCount">total number of entities that can exist across all pages if there were no paging.</param>
        /// <returns>a <see cref="PagedList{TEntity}" /> for the specified <paramref name="pageIndex" />.</returns>
        public static PagedList<T> ToPagedList<T>(this IEnumerable<T> pagedItems, int pageIndex, int pageSize, int totalItemCount)
        {
            // The items are taken as already being one page, so totalItemCount must come from the
            // caller, as when the database does the paging.
            return new PagedList<T>(pagedItems, pageIndex, pageSize, totalItemCount);
        }
    }
}
