/*
 * Applies a SortingOptions to a query. The options build a method-call expression over the source,
 * and the source's own provider turns that expression into the sorted query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using FoundationLib.Common.Collections;

namespace FoundationLib.Common.Extensions
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, SortingOptions sortingOptions)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (sortingOptions == null)
                throw new ArgumentNullException("sortingOptions");

            MethodCallExpression resultExpression =
                sortingOptions.MethodCallExpression<T>(source);

            return source.Provider.CreateQuery<T>(resultExpression);
        }

        public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> source, SortingOptions sortingOptions)
        {
            // In-memory sequences are wrapped with AsQueryable so both overloads share one path.
            return source.AsQueryable().OrderBy(sortingOptions);
        }
    }
}
