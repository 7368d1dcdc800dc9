using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Collections;
using System.Web.Routing;

namespace FoundationLib.Web.Mvc
{
    /// <summary>
    /// Builds select elements whose options are the names of an enumeration.
    /// </summary>
    public static class DropDownHelper
    {
        /// <summary>
        ///  Creates a drop down box from an enumerator which can have a pre-
        ///  selected value and html attributes.
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="enumType"></param>
        /// <param name="selectedValue"></param>
        /// <param name="htmlProperties"></param>
        /// <returns></returns>
        public static MvcHtmlString EnumDropDownList(this HtmlHelper htmlHelper, Type enumType,
            object selectedValue, IDictionary<string, object> htmlProperties)
        {
            // Make sure the "enumType" parameter is in fact of enumeration type
            if (enumType == null || !enumType.IsEnum)
            {
                // A null or non-enum type renders nothing rather than throwing.
                return MvcHtmlString.Empty;
            }

            //  Create the select element.
            TagBuilder tagBuilder = new TagBuilder("select");
            
            // Add the html attributes, if they are set.
            if (htmlProperties != null)
            {
                // Caller attributes are merged first, before any options are added.
                tagBuilder.MergeAttributes(htmlProperties);
            }

            // Get the values from the enumeration
            string[] names = Enum.GetNames(enumType);

            // The selected value as a name: a string stays as it is, an enum value gives its name
            string strSelectedValue = Convert.ToString(selectedValue);

            // Get all the names to be used as options for the drop-down and iterate through them
            for(int i = 0; i < names.Length; i++)
            {
                // Create the option element
                var option = new TagBuilder("option");

                // Set the value
                option.MergeAttribute("value", names[i]);

                // Check if the selectedValue is valid and appropriate, and if it is - add an additional
                // attribute to the option
                if (selectedValue != null && names[i] == strSelectedValue)
                {
                    option.MergeAttribute("selected", "selected");
                }

                // Set the content for the option
                option.SetInnerText(names[i]);

                // Add the created <option> to the drop-down
                tagBuilder.InnerHtml += option.ToString();
            }

            // Render the HTML helper
            return MvcHtmlString.Create(tagBuilder.ToString());
        }


        /// <summary>
        ///  Creates a drop down box from an enumerator which can have a pre-
        ///  selected value and object for html attributes.
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="enumType"></param>
        /// <param name="selectedValue"></param>
        /// <param name="htmlProperties"></param>
        /// <returns></returns>
        public static MvcHtmlString EnumDropDownList(this HtmlHelper htmlHelper, Type enumType,
            object selectedValue, object htmlProperties)
        {
            // Call the more used overload
            return EnumDropDownList(htmlHelper, enumType, selectedValue,
                (htmlProperties != null ? new RouteValueDictionary(htmlProperties) : null));
        }

        /// <summary>
        ///  Creates a drop down box from an enumerator which can have a pre-
        ///  selected value.
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="enumType"></param>
        /// <param name="selectedValue"></param>
        /// <returns></returns>
        public static MvcHtmlString EnumDropDownList(this HtmlHelper htmlHelper, Type enumType, object selectedValue)
        {
            // Call the more used overload
            return EnumDropDownList(htmlHelper, enumType, selectedValue, null);
        }

        /// <summary>
        ///  Creates a drop down box from an enumerator.
        /// </summary>
        /// <param name="htmlHelper"></param>
        /// <param name="enumType"></param>
        /// <param name="selectedValue"></param>
        /// <returns></returns>
        public static MvcHtmlString EnumDropDownList(this HtmlHelper htmlHelper, Type enumType)
        {
            // Call the more used overload
            return EnumDropDownList(htmlHelper, enumType, null);
        }
    }
}
