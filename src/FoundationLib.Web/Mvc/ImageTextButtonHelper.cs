using System;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace FoundationLib.Web.Mvc
{
    /// <summary>
    ///  Provides extension methods that can assist with creating action links.
    /// </summary>
    public static class ImageTextButtonHelper
    {
        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link and text using the
        ///  specified HTML helper, image URL, link text, action name, controller name, route
        ///  values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="options"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageTextButton(this AjaxHelper helper, string actionName, string controllerName,
            ImageTextButtonOptions options, object routeValues, AjaxOptions ajaxOptions, object htmlAttributes)
        {
            // Get the text link
            string textLink = helper.ActionLink(options.Text, actionName, controllerName, routeValues, ajaxOptions, htmlAttributes).ToHtmlString();

            // Create our strings
            string imageLink = "";
            string output = "";

            // Should we display the image?  then create the html string for it.
            if (options.ShowImage)
            {
                // Create the img storage.
                var tagBuilder = new TagBuilder("img");
                // Resolves app-relative image paths against the current request.
                tagBuilder.MergeAttribute("src", UrlHelper.GenerateContentUrl(options.ImageName, helper.ViewContext.HttpContext));
                tagBuilder.MergeAttribute("alt", options.Text);
                tagBuilder.MergeAttribute("title", options.Text);
                tagBuilder.MergeAttribute("style", "vertical-align: middle;");

                // Merge with external attributes
                if (htmlAttributes != null)
                {
                    // Caller attributes merge after the image's own and do not replace src, alt,
                    // title or style.
                    tagBuilder.MergeAttributes(new RouteValueDictionary(htmlAttributes));
                }

                //  The big trick: Build an Html link with a marker
                //  ActionLink encodes all the HTML and then we
                //  replace the marker with our generated <img> tag
                //  this works well because all of the routing is handled
                //  in the outer ActionLink() call.
                imageLink = helper.ActionLink("{replace}", actionName, controllerName, routeValues, ajaxOptions).ToHtmlString()
                                  .Replace("{replace}", tagBuilder.ToString(TagRenderMode.SelfClosing));

                // Here only Right puts the image after the text; every other value puts it first.
                if (options.ImageOrientation == ImageOrientation.Right)
                {
                    output = textLink + " " + imageLink;
                }
                else
                {
                    output = imageLink + " " + textLink;
                }
            }
            else // No image needed, just print out the text alone.
            {
                output = textLink;
            }

            return MvcHtmlString.Create(output);
        }

        public static MvcHtmlString ImageTextButton(this AjaxHelper helper, string actionName, string controllerName,
            ImageTextButtonOptions options, object routeValues, AjaxOptions ajaxOptions)
        {
            // Passes null HTML attributes.
            return ImageTextButton(helper, actionName, controllerName, options, routeValues, ajaxOptions, null);
        }

        public static MvcHtmlString ImageTextButton(this HtmlHelper helper, string actionName, string controllerName,
            ImageTextButtonOptions options, object routeValues, object htmlAttributes)
        {
            // Get the text link
            string textLink = helper.ActionLink(options.Text, actionName, controllerName, routeValues, htmlAttributes).ToHtmlString();

            // Create our strings
            string imageLink = "";
            string output = "";

            // Should we display the image?  then create the html string for it.
            if (options.ShowImage)
            {
                // Create the img storage.
                var tagBuilder = new TagBuilder("img");
                tagBuilder.MergeAttribute("src", UrlHelper.GenerateContentUrl(options.ImageName, helper.ViewContext.HttpContext));
                tagBuilder.MergeAttribute("alt", options.Text);
                tagBuilder.MergeAttribute("title", options.Text);
                tagBuilder.MergeAttribute("style", "vertical-align: middle;");

                // Merge with external attributes
                if (htmlAttributes != null)
                {
                    tagBuilder.MergeAttributes(new RouteValueDictionary(htmlAttributes));
                }

                //  The big trick: Build an Html link with a marker
                //  ActionLink encodes all the HTML and then we
                //  replace the marker with our generated <img> tag
                //  this works well because all of the routing is handled
                //  in the outer ActionLink() call.
                imageLink = helper.ActionLink("{replace}", actionName, controllerName, routeValues, null).ToHtmlString()
                                  .Replace("{replace}", tagBuilder.ToString(TagRenderMode.SelfClosing));

                // Here only Left puts the image first; every other value puts it after the text,
                // the opposite of the Ajax overload's fallback.
                if (options.ImageOrientation == ImageOrientation.Left)
                {
                    output = imageLink + " " + textLink;
                }
                else
                {
                    output = textLink + " " + imageLink;
                }
            }
            else // No image needed, just print out the text alone.
            {
                output = textLink;
            }

            return MvcHtmlString.Create(output);
        }

        public static MvcHtmlString ImageTextButton(this HtmlHelper helper, string actionName, string controllerName,
            ImageTextButtonOptions options, object routeValues)
        {
            // Passes null HTML attributes.
            return ImageTextButton(helper, actionName, controllerName, options, routeValues, null);
        }
    }
}
