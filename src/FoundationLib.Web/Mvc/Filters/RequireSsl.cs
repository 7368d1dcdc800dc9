using System;
using System.Web;
using System.Web.Mvc;

namespace FoundationLib.Web.Mvc.Filters
{
    /// <summary>
    ///  This attribute ensures that a controller and/or action always uses SSL/TLS to transmit secure data.
    /// </summary>
    public class RequireSsl : ActionFilterAttribute
    {
        /// <summary>
        /// Redirects plain-HTTP requests to HTTPS before the action runs.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var request = filterContext.HttpContext.Request;
            var response = filterContext.HttpContext.Response;

            // We will only check non-local requests.  Local requests will bypass the SSL/TLS support.
            if (!request.IsSecureConnection && !request.IsLocal)
            {
                var builder = new UriBuilder(request.Url);
                builder.Scheme = Uri.UriSchemeHttps;
                // The port is forced to 443, so any custom port on the original URL is dropped.
                builder.Port = 443;
                string secureUrl = builder.Uri.ToString();

                // Skips the redirect when another part of the pipeline already started one,
                // avoiding a second Redirect call.
                if (!response.IsRequestBeingRedirected)
                {
                    // true ends the response at once, so nothing after this runs for the request.
                    response.Redirect(secureUrl, true);
                }
            }

            base.OnActionExecuting(filterContext);
        }
    }
}
