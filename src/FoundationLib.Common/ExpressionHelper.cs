using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace FoundationLib.Common
{
    /// <summary>
    /// Methods for helping to translate C# expressions into Property names
    /// </summary>
    public static class ExpressionHelper
    {
        /// <summary>
        /// Used to simplify the process of magic strings when used with code such as:
        /// filterContext.Controller.ViewData.ModelState.AddModelError("Title", "Cannot be empty");
        /// to the much safer and much more readable code:string name = ExpressionHelper.PropertyPathFor<Movie, string>(x => x.Title);
        /// filterContext.Controller.ViewData.ModelState.AddModelError(name, "Cannot be empty");
        /// </summary>
        /// <returns>a string of the name of the property</returns>
        public static string PropertyPathFor<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> expression)
        {
            // For x => x.Title the text is "x => x.Title". Everything after the first dot is
            // captured, so x => x.Address.City gives "Address.City".
            Match match = Regex.Match(expression.ToString(), @"^[^\.]+\.([^\(\)]+)$");
            // With no match, for example when the body contains parentheses, this is an empty
            // string.
            return match.Groups[1].Value;
        }
    }
}
