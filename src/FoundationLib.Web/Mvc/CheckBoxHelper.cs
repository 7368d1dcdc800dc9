using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Web.Routing;
using System.Linq.Expressions;

namespace FoundationLib.Web.Mvc
{
    /// <summary>
    /// Renders a group of checkboxes that share one name, so a post binds the checked values to a
    /// single collection.
    /// </summary>
    public static class CheckBoxHelper
    {
        /// <summary>
        ///  Creates an HTML <input type="checkbox"/> element with the specified name that contains
        ///  the specified list items.  The set of default checked values will be read from the
        ///  values in the set.  You may also send in a collection of HTML attributes to include
        ///  with each checkbox.
        /// </summary>
        /// <remarks>
        ///  This works just like any other check box, it is just a collection of checkboxes built
        ///  from a collection of items.  Note this does not display the labels next to the
        ///  checkboxes.
        /// </remarks>
        /// <param name="helper">The HtmlHelper.</param>
        /// <param name="name">The name of the checkbox.</param>
        /// <param name="items">The values to include.</param>
        /// <param name="checkedValues">The checked value set.</param>
        /// <param name="htmlAttributes">The set of other html attributes.</param>
        /// <returns>A checkbox list.</returns>
        public static MvcHtmlString CheckBoxList(this HtmlHelper helper, string name, IEnumerable<CheckBoxListItem> items, IEnumerable<string> checkedValues, object htmlAttributes)
        {
            // This is the string that will be returned to the front-end.
            StringBuilder output = new StringBuilder();

            // A new builder is made for each item so attributes never carry over between
            // checkboxes.
            TagBuilder tb;
            // A null items argument throws here; an empty one yields an empty string.
            foreach (var item in items)
            {
                tb = new TagBuilder("input");
                tb.MergeAttribute("type", "checkbox");
                // Every box gets the same name, so the post sends one value per checked box.
                tb.MergeAttribute("name", name);

                // Only if an attributes dictionary was passed in do we merge it.
                if (htmlAttributes != null)
                {
                    // Merged before value and checked; MergeAttributes keeps what is already set,
                    // so a value or checked key given here wins over the item's own.
                    tb.MergeAttributes(new RouteValueDictionary(htmlAttributes));
                }

                // Create the value based upon the options.
                tb.MergeAttribute("value", item.Value);

                // Should we check it, or no?
                if (checkedValues != null && checkedValues.Contains(item.Value))
                {
                    // Only checkedValues decides the checked state of each box.
                    tb.MergeAttribute("checked", "checked");
                }

                // Set the checkbox text.
                tb.SetInnerText(item.Text);
                // Each box is followed by a line break, so the list renders one per line.
                output.Append(tb.ToString(TagRenderMode.Normal)).Append("<br/>");
            }

            return MvcHtmlString.Create(output.ToString());
        }

        /// <summary>
        ///  Creates an HTML <input type="checkbox"/> element with the specified name that contains
        ///  the specified list items.  The set of default checked values will be read from the
        ///  values in the set.  You may also send in a collection of HTML attributes to include
        ///  with each checkbox.
        /// </summary>
        /// <remarks>
        ///  This works just like any other check box, it is just a collection of checkboxes built
        ///  from a collection of items.  Note this does not display the labels next to the
        ///  checkboxes.
        /// </remarks>
        /// <param name="helper">The HtmlHelper.</param>
        /// <param name="name">The name of the checkbox.</param>
        /// <param name="items">The values to include.</param>
        /// <param name="checkedValues">The checked value set.</param>
        /// <returns>A checkbox list.</returns>
        public static MvcHtmlString CheckBoxList(this HtmlHelper helper, string name, IEnumerable<CheckBoxListItem> items, IEnumerable<string> checkedValues)
        {
            // Passes null HTML attributes.
            return CheckBoxList(helper, name, items, checkedValues, null);
        }


        /// <summary>
        ///  Creates an HTML <input type="checkbox"/> element with the specified name that contains
        ///  the specified list items.  The set of default checked values will be read from the
        ///  values stored in the value which is a set of identifiers.  You may also send in a
        ///  collection of HTML attributes to include with each checkbox.
        /// </summary>
        /// <remarks>
        ///  This works just like any other check box, it is just a collection of checkboxes built
        ///  from a collection of items.  Note this does not display the labels next to the
        ///  checkboxes.
        /// </remarks>
        /// <typeparam name="TModel">The model type.</typeparam>
        /// <typeparam name="TProperty">The type of the identifiers.</typeparam>
        /// <param name="helper">The HtmlHelper.</param>
        /// <param name="expression">The expression to map the data on.</param>
        /// <param name="items">The values to include.</param>
        /// <param name="htmlAttributes">The set of other html attributes.</param>
        /// <returns>A checkbox list.</returns>
        public static MvcHtmlString CheckBoxListFor<TModel, TProperty>(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression, IEnumerable<CheckBoxListItem> items, object htmlAttributes)
        {
            // Get the name of the item.  It should NOT return anything but the name of the property.
            string name = System.Web.Mvc.ExpressionHelper.GetExpressionText(expression);
            
            // Get the checked elements based upon the values in the current model; a null model
            // checks none, and identifiers of any type are compared as strings.
            object identifiers = helper.ViewData.Model == null ? null : (object)expression.Compile().Invoke((TModel)helper.ViewData.Model);
            IEnumerable<string> checkedValues = identifiers is IEnumerable && !(identifiers is string)
                ? ((IEnumerable)identifiers).Cast<object>().Select(x => Convert.ToString(x)) : null;

            // Call the other function wiht the newly retrieved items.
            return CheckBoxList(helper, name, items, checkedValues, htmlAttributes);
        }

        /// <summary>
        ///  Creates an HTML <input type="checkbox"/> element with the specified name that contains
        ///  the specified list items.  The set of default checked values will be read from the
        ///  values stored in the value which is a set of identifiers.  You may also send in a
        ///  collection of HTML attributes to include with each checkbox.
        /// </summary>
        /// <remarks>
        ///  This works just like any other check box, it is just a collection of checkboxes built
        ///  from a collection of items.  Note this does not display the labels next to the
        ///  checkboxes.
        /// </remarks>
        /// <typeparam name="TModel">The model type.</typeparam>
        /// <typeparam name="TProperty">The type of the identifiers.</typeparam>
        /// <param name="helper">The HtmlHelper.</param>
        /// <param name="expression">The expression to map the data on.</param>
        /// <param name="items">The values to include.</param>
        /// <returns>A checkbox list.</returns>
        public static MvcHtmlString CheckBoxListFor<TModel, TProperty>(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression, IEnumerable<CheckBoxListItem> items)
        {
            // Passes null HTML attributes.
            return CheckBoxListFor(helper, expression, items, null);
        }
    }
}
