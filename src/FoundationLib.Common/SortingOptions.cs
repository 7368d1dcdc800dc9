/*
 * Describes sorting by a property name or dotted path and a direction, and turns it into an
 * expression tree that applies OrderBy or OrderByDescending to an IQueryable. The Parse overloads
 * build instances from strings or expressions. LambdaExpression builds the key selector, and
 * MethodCallExpression wraps that selector in the Queryable call.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace FoundationLib.Common
{
    public enum SortingDirection
    {
        Ascending,
        Descending
    }

    public class SortingOptions
    {
        public string PropertyName { get; set; }
        public SortingDirection Direction { get; set; }

        /// <summary>
        /// Flips the direction in place and returns the same instance, so the original object is
        /// changed as well.
        /// </summary>
        public SortingOptions SwapDirection()
        {
            if (this.Direction == SortingDirection.Ascending)
                this.Direction = SortingDirection.Descending;
            else
                this.Direction = SortingDirection.Ascending;

            return this;
        }

        /// <summary>
        /// Parses a sort expression of the form "<property-name> [asc|desc]" and
        /// creates a sorting options object
        /// </summary>
        /// <param name="sortString"></param>
        /// <returns></returns>
        public static SortingOptions Parse(string sortString)
        {
            if (string.IsNullOrWhiteSpace(sortString))
                return null;

            // Because both separators are captured, Split keeps them in the result: "Name desc"
            // yields "Name", " ", "desc", which is why the direction is read from parts[2].
            Regex expression = new Regex(@"( )|(,)");
            string[] parts = expression.Split(sortString);
           
            if (parts.Length == 0)
                return null;

            // With no space or comma present, the whole trimmed string is the property name and
            // the direction defaults to ascending.
            if (parts.Length == 1)
            {
                return new SortingOptions
                    {
                        PropertyName = sortString.Trim(),
                        Direction = SortingDirection.Ascending
                    };
            }

            SortingOptions order = new SortingOptions
                {
                    PropertyName = parts[0].Trim()
                };

            // Only "desc" or "descending", in any letter case, select descending; any other word,
            // including "asc", gives ascending.
            if (parts[2].Trim().ToLower() == "desc" || parts[2].Trim().ToLower() == "descending")
                order.Direction = SortingDirection.Descending;
            else
                order.Direction = SortingDirection.Ascending;

            return order;
        }

        /// <summary>
        /// Parses a string property name and a direction to create a sorting options
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static SortingOptions Parse(string propertyName, string direction)
        {
            // Joins with a space, so ("Name", "desc") becomes "Name desc"; a null direction joins
            // as empty, giving "Name " and thus ascending.
            return Parse(String.Join(" ", new string[]{propertyName, direction}));
        }

        /// <summary>
        /// Parses a strongly-typed expression representing a sortable propery of a class and
        /// creates a sorting options obect
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expression"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static SortingOptions Parse<T>(Expression<Func<T, object>> expression, SortingDirection direction)
        {
            string propertyName =  ExpressionHelper.PropertyPathFor(expression);
            return new SortingOptions { PropertyName = propertyName, Direction = direction };
        }

        public Expression<Func<T, object>> LambdaExpression<T>()
        {
            Type type = typeof(T);

            ParameterExpression parameter = Expression.Parameter(type, "x");
            Expression expression = parameter;

            if (PropertyName.Contains('.'))
            {
                // For a dotted path such as "Address.City", each segment is looked up on the type
                // reached so far, chaining x.Address.City.
                string[] path = PropertyName.Split('.');

                foreach (string property in path)
                {
                    var prop = type.GetProperty(property);
                    expression = Expression.Property(expression, prop);
                    type = prop.PropertyType;
                }
            }
            else
            {
                expression = Expression.Property(parameter, PropertyName);
            }

            // Convert to object boxes value-type keys so the lambda fits Func<T, object>.
            return Expression.Lambda<Func<T, object>>(Expression.Convert(expression, typeof(object)), parameter);
        }

        public MethodCallExpression MethodCallExpression<T>(IQueryable<T> source)
        {
            Type type = typeof(T);
            var orderByExp = this.LambdaExpression<T>();

            string methodName = this.Direction == SortingDirection.Descending
                ? "OrderByDescending"
                : "OrderBy";

            // Quote wraps the lambda because Queryable methods take expression arguments; the
            // generic arguments are T and object, matching the boxed key type.
            return Expression.Call(
                typeof(Queryable), methodName,
                new Type[] { type, typeof(object) },
                source.Expression,
                Expression.Quote(orderByExp)
            );
        }
    }
}
