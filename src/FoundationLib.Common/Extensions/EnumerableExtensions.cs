/*
 * Orders items so each one follows its predecessors, using depth-first search: every source item
 * is visited, its predecessors are added recursively, then the item itself is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace FoundationLib.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> SortTopologically<T>(this IEnumerable<T> source, Expression<Func<T, IEnumerable<T>>> predecessors)
        {
            var result = new List<T>();
            var visited = new List<T>();

            foreach (var item in source)
            {
                AddRecursively<T>(item, predecessors, result, visited);
            }

            return result;
        }

        private static void AddRecursively<T>(T node, Expression<Func<T, IEnumerable<T>>> predecessors, List<T> result, List<T> visited)
        {
            if (!visited.Contains(node))
            {
                // Marking a node before walking its predecessors stops cycles from recursing
                // forever, though items in a cycle then come out in visit order.
                visited.Add(node);

                // The expression is compiled again for each new node, and null predecessors count
                // as none.
                var nodePredecessors = predecessors.Compile().Invoke(node);

                if (nodePredecessors != null)
                {
                    foreach (var pred in nodePredecessors)
                        AddRecursively<T>(pred, predecessors, result, visited);
                }

                result.Add(node);
            }
        }
    }
}
