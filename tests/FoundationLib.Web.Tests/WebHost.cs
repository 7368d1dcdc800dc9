/*
 * Fake ASP.NET request, response, cache policy and context objects record what the helpers under
 * test do to them, such as a redirect target, a transmitted file, a cache setting, a cleared flag
 * and output bytes. They answer with fixed values or with public fields that each test sets.
 * WebHost.View builds a ViewContext over one of these contexts and replaces the global
 * RouteTable.Routes with a single default route. Html and Ajax build their helpers from that
 * context, so URL generation reads the same shared static route table. ByName sorts test
 * collections by display name for the assembly-level orderer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Xunit;
using Xunit.Abstractions;

// The tests share static managers, routes and trace listeners: one at a time. Under Mono, System.Web
// swaps in its own configuration system once MVC starts, so Elrinor's configured managers are tested
// first, before the web tests (the collections run in name order).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("FoundationLib.Web.Tests.ByName", "FoundationLib.Web.Tests")]

namespace FoundationLib.Web.Tests
{
    // What the ASP.NET host would hand the helpers: a request, a response, a route and a view context.
    public class TestRequest : HttpRequestBase
    {
        /// <summary>
        /// Backs the string indexer, so tests put posted values such as "lines.index" here; a key
        /// that was never set reads as null.
        /// </summary>
        public readonly NameValueCollection Values = new NameValueCollection();
        /// <summary>
        /// Secure and Local both start false, so a fresh request counts as a plain, remote one.
        /// </summary>
        public bool Secure;
        public bool Local;
        /// <summary>
        /// The RequireSsl test expects a redirect built from this default, with the port dropped
        /// and the path and query kept.
        /// </summary>
        public Uri RequestUrl = new Uri("http://shop.example.org:8080/orders/list?page=2");

        /// <summary>
        /// With ApplicationPath "/", virtual paths such as "~/img/edit.png" resolve to
        /// "/img/edit.png", as the tests expect.
        /// </summary>
        public override string ApplicationPath { get { return "/"; } }
        public override string AppRelativeCurrentExecutionFilePath { get { return "~/"; } }
        public override string PathInfo { get { return ""; } }
        /// <summary>
        /// Returns a new empty collection on every read, so nothing written to it is kept.
        /// </summary>
        public override NameValueCollection ServerVariables { get { return new NameValueCollection(); } }
        public override string this[string key] { get { return Values[key]; } }
        public override bool IsSecureConnection { get { return Secure; } }
        public override bool IsLocal { get { return Local; } }
        public override Uri Url { get { return RequestUrl; } }
    }

    public class TestCache : HttpCachePolicyBase
    {
        /// <summary>
        /// Nullable so a test can tell an untouched policy (null) from any explicitly set
        /// cacheability.
        /// </summary>
        public HttpCacheability? Cacheability;
        public override void SetCacheability(HttpCacheability cacheability) { Cacheability = cacheability; }
    }

    public class TestResponse : HttpResponseBase
    {
        public readonly NameValueCollection HeaderValues = new NameValueCollection();
        public readonly MemoryStream Output = new MemoryStream();
        public readonly TestCache CachePolicy = new TestCache();
        public string RedirectedTo;
        public string TransmittedFile;
        public bool Cleared;

        /// <summary>
        /// Returns the path unchanged so generated URLs are exactly what routing produced.
        /// </summary>
        public override string ApplyAppPathModifier(string virtualPath) { return virtualPath; }
        /// <summary>
        /// Only records the URL; endResponse is ignored and nothing is thrown, so code after the
        /// redirect keeps running.
        /// </summary>
        public override void Redirect(string url, bool endResponse) { RedirectedTo = url; }
        public override bool IsRequestBeingRedirected { get { return RedirectedTo != null; } }
        /// <summary>
        /// Only sets the flag; Output keeps its bytes.
        /// </summary>
        public override void Clear() { Cleared = true; }
        public override HttpCachePolicyBase Cache { get { return CachePolicy; } }
        public override string ContentType { get; set; }
        public override NameValueCollection Headers { get { return HeaderValues; } }
        public override Stream OutputStream { get { return Output; } }
        /// <summary>
        /// Records the path without opening any file.
        /// </summary>
        public override void TransmitFile(string filename) { TransmittedFile = filename; }
    }

    public class TestHttpContext : HttpContextBase
    {
        public readonly TestRequest TestRequest = new TestRequest();
        public readonly TestResponse TestResponse = new TestResponse();
        /// <summary>
        /// Each context starts with its own empty Items, so per-request state never leaks between
        /// tests.
        /// </summary>
        private readonly IDictionary items = new Hashtable();

        public override HttpRequestBase Request { get { return TestRequest; } }
        public override HttpResponseBase Response { get { return TestResponse; } }
        public override IDictionary Items { get { return items; } }
    }

    public class ByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // Sorts by DisplayName with the default string comparer, so collections run in name
            // order.
            return testCollections.OrderBy(c => c.DisplayName);
        }
    }

    /// <summary>
    /// Exists only because a ControllerContext needs a controller instance.
    /// </summary>
    public class HomeController : Controller { }

    /// <summary>
    /// Renders nothing; ViewContext requires some view.
    /// </summary>
    public class NoView : IView
    {
        public void Render(ViewContext viewContext, TextWriter writer) { }
    }

    public class ViewDataContainer : IViewDataContainer
    {
        public ViewDataDictionary ViewData { get; set; }
    }

    public static class WebHost
    {
        /// <summary>
        /// Replaces the global routes as a side effect, so the helpers from Html and Ajax resolve
        /// URLs against this one route.
        /// </summary>
        public static ViewContext View(TestHttpContext http, object model)
        {
            var routes = new RouteCollection();
            // The defaults make controller and action fill in and id drop out, e.g. Create on
            // Orders becomes "/Orders/Create".
            routes.MapRoute("default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            var routeData = new RouteData();
            // The current request's route values, which URL generation falls back on for anything
            // a link does not give.
            routeData.Values["controller"] = "Home";
            routeData.Values["action"] = "Index";
            var controllerContext = new ControllerContext(new RequestContext(http, routeData), new HomeController());
            // RouteTable.Routes is static and shared, which is one reason the tests must not run
            // in parallel.
            RouteTable.Routes.Clear();
            foreach (var route in routes)
                RouteTable.Routes.Add(route);
            // A StringWriter is the view's writer, so a test can read what a helper wrote through
            // ViewContext.Writer.ToString().
            return new ViewContext(controllerContext, new NoView(), new ViewDataDictionary(model), new TempDataDictionary(), new StringWriter());
        }

        public static HtmlHelper<TModel> Html<TModel>(TestHttpContext http, TModel model)
        {
            var view = View(http, model);
            // The container gets the same ViewData as the view, so prefix changes show up through
            // either one.
            return new HtmlHelper<TModel>(view, new ViewDataContainer { ViewData = view.ViewData }, RouteTable.Routes);
        }

        public static AjaxHelper Ajax(TestHttpContext http)
        {
            var view = View(http, null);
            return new AjaxHelper(view, new ViewDataContainer { ViewData = view.ViewData }, RouteTable.Routes);
        }
    }
}
