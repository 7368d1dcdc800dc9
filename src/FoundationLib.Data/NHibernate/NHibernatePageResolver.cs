/*
 * Pages an NHibernate QueryOver query: the total comes from a row-count query, and each page
 * re-runs the query, skipping earlier rows.
 */
using System.Collections.Generic;
using System.Linq;
using FoundationLib.Common;
using NHibernate;

namespace FoundationLib.Data.NHibernate
{
    public class NHibernatePageResolver<T> : IPageResolver<T>
    {
        public NHibernatePageResolver(IQueryOver<T, T> query)
        {
            this.query = query;
        }

        public int TotalItemCount
        {
            get { return query.RowCount(); }
        }

        public IEnumerable<T> GetPageItems(int pageIndex, int pageSize)
        {
            // calculate the initial item index
            int startIndex = (pageIndex - 1) * pageSize;
            // Page index is one-based: page 3 of size 10 skips 20 rows and takes rows 21 to 30.
            return query.Skip(startIndex).Take(pageSize).List<T>();
        }

        private IQueryOver<T, T> query;
    }
}
