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
    public static class ActionLinkHelper
    {
        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, route
        ///  values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
           string altText, string actionName, string controllerName,
           object routeValues, AjaxOptions ajaxOptions, object htmlAttributes)
        {
            //  Create a FONT Image Tag
            var tagBuilder = new TagBuilder("img");
            // GenerateContentUrl resolves app-relative paths such as "~/img/a.png" against the
            // current request.
            tagBuilder.MergeAttribute("src", UrlHelper.GenerateContentUrl(imageUrl, helper.ViewContext.HttpContext));
            tagBuilder.MergeAttribute("alt", altText);
            // Title repeats the alt text so browsers show it as a tooltip.
            tagBuilder.MergeAttribute("title", altText);
            // Caller attributes merge after src, alt and title; MergeAttributes does not replace
            // keys already set, so those three win.
            if (htmlAttributes != null)
            {
                // The "{replace}" marker is plain text, so ActionLink leaves it unchanged and it
                // can be swapped for the raw img markup afterwards.
                tagBuilder.MergeAttributes(new RouteValueDictionary(htmlAttributes));
            }

            //  The big trick: Build an Html link with a marker
            //  ActionLink encodes all the HTML and then we
            //  replace the marker with our generated <img> tag
            //  this works well because all of the routing is handled
            //  in the outer ActionLink() call.
            string link = helper.ActionLink("{replace}", actionName, controllerName, routeValues, ajaxOptions).ToHtmlString()
                              .Replace("{replace}", tagBuilder.ToString(TagRenderMode.SelfClosing));

            // Every occurrence of "{replace}" is swapped, including any that turn up inside a
            // generated attribute value.
            return MvcHtmlString.Create(link);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, and
        ///  route values.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
            string altText, string actionName, string controllerName,
            object routeValues, AjaxOptions ajaxOptions)
        {
            // Passes null HTML attributes to the object route-values overload above.
            return ImageActionLink(helper, imageUrl, altText, actionName, controllerName, routeValues, ajaxOptions, null);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, and
        ///  HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="ajaxOptions"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
            string altText, string actionName, string controllerName,
            AjaxOptions ajaxOptions)
        {
            // The null is cast so the call binds to the RouteValueDictionary overload rather than
            // the object one.
            return ImageActionLink(helper, imageUrl, altText, actionName, controllerName, (RouteValueDictionary)null, ajaxOptions, null);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, route
        ///  values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
          string altText, string actionName, string controllerName,
          RouteValueDictionary routeValues, AjaxOptions ajaxOptions, object htmlAttributes)
        {
            //  Create a FONT Image Tag
            var tagBuilder = new TagBuilder("img");
            // Same build as the object overload; route values arrive here already as a dictionary.
            tagBuilder.MergeAttribute("src", UrlHelper.GenerateContentUrl(imageUrl, helper.ViewContext.HttpContext));
            tagBuilder.MergeAttribute("alt", altText);
            tagBuilder.MergeAttribute("title", altText);
            if (htmlAttributes != null)
            {
                tagBuilder.MergeAttributes(new RouteValueDictionary(htmlAttributes));
            }

            //  The big trick: Build an Html link with a marker
            //  ActionLink encodes all the HTML and then we
            //  replace the marker with our generated <img> tag
            //  this works well because all of the routing is handled
            //  in the outer ActionLink() call.
            string link = helper.ActionLink("{replace}", actionName, controllerName, routeValues, ajaxOptions).ToHtmlString()
                              .Replace("{replace}", tagBuilder.ToString(TagRenderMode.SelfClosing));

            // Only the image attributes come from htmlAttributes; the anchor itself gets none.
            return MvcHtmlString.Create(link);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, route
        ///  values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
         string altText, string actionName, string controllerName,
         AjaxOptions ajaxOptions, object htmlAttributes)
        {
            // The null is cast so the call binds to the RouteValueDictionary overload.
            return ImageActionLink(helper, imageUrl, altText, actionName, controllerName, (RouteValueDictionary)null, ajaxOptions, htmlAttributes);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, route
        ///  values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
         string altText, string actionName,
         object routeValues, AjaxOptions ajaxOptions, object htmlAttributes)
        {
            // A null controller name makes ActionLink use the current controller.
            return ImageActionLink(helper, imageUrl, altText, actionName, null, routeValues, ajaxOptions, htmlAttributes);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, route
        ///  values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
         string altText, string actionName,
         object routeValues, AjaxOptions ajaxOptions)
        {
            // Current controller, no HTML attributes.
            return ImageActionLink(helper, imageUrl, altText, actionName, null, routeValues, ajaxOptions, null);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, route
        ///  values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
         string altText, string actionName, AjaxOptions ajaxOptions)
        {
            // Current controller, no route values, no HTML attributes.
            return ImageActionLink(helper, imageUrl, altText, actionName, null, (RouteValueDictionary)null, ajaxOptions, null);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an AJAX enabled image link using the
        ///  specified HTML helper, image URL, link text, action name, controller name, route
        ///  values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this AjaxHelper helper, string imageUrl,
         string altText, string actionName, AjaxOptions ajaxOptions, object htmlAttributes)
        {
            // Current controller and no route values; the attributes go on the image only.
            return ImageActionLink(helper, imageUrl, altText, actionName, null, (RouteValueDictionary)null, ajaxOptions, htmlAttributes);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an image element (img element) for a
        ///  link using the specified HTML helper, image URL, link text, action name, controller
        ///  name, route values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl,
         string altText, string actionName, string controllerName,
         object routeValues, object htmlAttributes)
        {
            //  Create a FONT Image Tag
            var tagBuilder = new TagBuilder("img");
            // Resolves app-relative image paths against the current request.
            tagBuilder.MergeAttribute("src", UrlHelper.GenerateContentUrl(imageUrl, helper.ViewContext.HttpContext));
            tagBuilder.MergeAttribute("alt", altText);
            tagBuilder.MergeAttribute("title", altText);
            // Caller attributes merge after src, alt and title and do not replace them.
            if (htmlAttributes != null)
            {
                tagBuilder.MergeAttributes(new RouteValueDictionary(htmlAttributes));
            }

            //  The big trick: Build an Html link with a marker
            //  ActionLink encodes all the HTML and then we
            //  replace the marker with our generated <img> tag
            //  this works well because all of the routing is handled
            //  in the outer ActionLink() call. The attributes are the image's alone, as in the
            //  Ajax overloads.
            string link = helper.ActionLink("{replace}", actionName, controllerName, routeValues, null).ToHtmlString()
                              .Replace("{replace}", tagBuilder.ToString(TagRenderMode.SelfClosing));

            return MvcHtmlString.Create(link);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an image element (img element) for a
        ///  link using the specified HTML helper, image URL, link text, action name, controller
        ///  name, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl,
            string altText, string actionName, string controllerName)
        {
            // No route values and no HTML attributes.
            return ImageActionLink(helper, imageUrl, altText, actionName, controllerName, null, null);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an image element (img element) for a
        ///  link using the specified HTML helper, image URL, link text, action name, controller
        ///  name, route values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl,
       string altText, string actionName,
       object routeValues, object htmlAttributes)
        {
            // A null controller name makes ActionLink use the current controller.
            return ImageActionLink(helper, imageUrl, altText, actionName, null, routeValues, htmlAttributes);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an image element (img element) for a
        ///  link using the specified HTML helper, image URL, link text, action name, controller
        ///  name, route values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl,
       string altText, string actionName,
       object routeValues)
        {
            // Current controller, with route values and no HTML attributes.
            return ImageActionLink(helper, imageUrl, altText, actionName, null, routeValues, null);
        }

        /// <summary>
        ///  Returns an anchor element (a element) for an image element (img element) for a
        ///  link using the specified HTML helper, image URL, link text, action name, controller
        ///  name, route values, and HTML attributes.
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="imageUrl"></param>
        /// <param name="altText"></param>
        /// <param name="actionName"></param>
        /// <param name="controllerName"></param>
        /// <param name="routeValues"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        /// <returns></returns>
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl,
         string altText, string actionName)
        {
            // Current controller, no route values and no HTML attributes.
            return ImageActionLink(helper, imageUrl, altText, actionName, null, null, null);
        }
    }
}
