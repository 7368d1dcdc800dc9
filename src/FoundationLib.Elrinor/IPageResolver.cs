/*
 * Describes a paged source: its total item count and the items of one page.
 */
namespace FoundationLib.Elrinor
{
    using System.Collections.Generic;
    
    public interface IPageResolver<T>
    {
        int TotalItemCount { get; }

        IEnumerable<T> GetPageItems(int pageIndex, int pageSize);
    }
}
