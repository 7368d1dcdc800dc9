using System.Collections.Generic;

namespace FoundationLib.Common
{
    /// <summary>
    /// Defines a resolver that provides page information for a specific
    /// page index and page size
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IPageResolver<T>
    {
        /// <summary>
        /// Total across all pages, not just the page returned; PagedList uses it for page counts.
        /// </summary>
        int TotalItemCount { get; }

        /// <summary>
        /// Requests the collection of items that should be in the
        /// requested page
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        IEnumerable<T> GetPageItems(int pageIndex, int pageSize);
    }
}
