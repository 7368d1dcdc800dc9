/*
 * Turns a lambda's text, such as "x => x.Address.City", into its member path "Address.City"; text
 * with parentheses gives an empty string.
 */
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace FoundationLib.Web.Mvc
{
    public static class ExpressionHelper
    {
        public static string PropertyPathFor<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> expression)
        {
            //  (like .Prefix() but without the for in)
            Match m = Regex.Match(expression.ToString(), @"^[^\.]+\.([^\(\)]+)$");
            return m.Groups[1].Value;
        }
    }
}
