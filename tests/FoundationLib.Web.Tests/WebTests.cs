/*
 * Exercises the library's converters, HTML and Ajax helpers, BinaryResult, the RequireSsl filter
 * and ExpressionHelper against the fakes in WebHost, mostly by comparing exact output strings.
 * Each test builds its own TestHttpContext. Because WebHost installs only the
 * "{controller}/{action}/{id}" route, expected hrefs follow that pattern. In the expected markup,
 * attributes appear in alphabetical order, which is the order the helpers render them in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using FoundationLib.Elrinor.Converters;
using FoundationLib.Web.Converters;
using FoundationLib.Web.Mvc;
using FoundationLib.Web.Mvc.Filters;
using Xunit;

namespace FoundationLib.Web.Tests
{
    /// <summary>
    /// Its names become option values and text in declaration order, Small then Large.
    /// </summary>
    public enum Size { Small, Large }

    /// <summary>
    /// Model for the list helpers: Extras and Counts give the checked values, and Customer gives a
    /// nested path for PropertyPathFor.
    /// </summary>
    public class Order
    {
        public IEnumerable<string> Extras { get; set; }
        public IEnumerable<int> Counts { get; set; }
        public Customer Customer { get; set; }
    }

    public class Customer { public string Name { get; set; } }

    public class WebTests
    {
        /// <summary>
        /// Ajax options shared by every Ajax link here; the target id "list" shows up inside
        /// OnClick.
        /// </summary>
        private static readonly AjaxOptions Replace = new AjaxOptions { UpdateTargetId = "list" };
        /// <summary>
        /// The onclick attribute expected on each Ajax anchor built with Replace; the apostrophes
        /// around the target id come out HTML-encoded.
        /// </summary>
        private const string OnClick = "onclick=\"Sys.Mvc.AsyncHyperlink.handleClick(this, new Sys.UI.DomEvent(event), { insertionMode: Sys.Mvc.InsertionMode.replace, updateTargetId: &#39;list&#39; });\"";

        [Fact]
        public void ConvertersEncodeDecodeAndStripHtml()
        {
            // With default options, Out encodes markup but leaves the CRLF alone, and In decodes
            // entities but leaves a literal <br/> as it is.
            IConverter encoder = new HtmlEncodeConverter();
            string text = "<b>Tom & Jerry</b>\r\nnext";
            Assert.Equal("&lt;b&gt;Tom &amp; Jerry&lt;/b&gt;\r\nnext", encoder.Convert(text, ConversionDirection.Out));
            Assert.Equal("<b>x</b><br/>", encoder.Convert("&lt;b&gt;x&lt;/b&gt;<br/>", ConversionDirection.In));

            // Adding EncodeLineBreaks makes Out turn CRLF into <br/>; In then turns both <br> and
            // <br /> into Environment.NewLine.
            encoder.Options = HtmlEncodeConverterOptions.EncodeHtml | HtmlEncodeConverterOptions.EncodeLineBreaks;
            Assert.True(encoder.SupportsOptions);
            Assert.Equal("&lt;b&gt;Tom &amp; Jerry&lt;/b&gt;<br/>next", encoder.Convert(text, ConversionDirection.Out));
            Assert.Equal("a" + Environment.NewLine + "b" + Environment.NewLine + "c", encoder.Convert("a<br>b<br />c", ConversionDirection.In));

            IConverter stripper = new StripHtmlConverter();
            Assert.False(stripper.SupportsOptions);
            // Reading Options on a converter without option support throws rather than returning a
            // default.
            Assert.Throws<NotSupportedException>(() => stripper.Options);
            // Tags are removed even when they carry attributes or span a newline ("<br\n/>"),
            // while newlines in the text itself ("\nmove") stay.
            Assert.Equal("a bold\nmove", stripper.Convert("a <b class=\"x\">bold</b><br\n/>\nmove", ConversionDirection.Out));
            Assert.Equal("", stripper.Convert("", ConversionDirection.In));

            object output;
            // A non-string input fails and sets output to null; a null input fails too, and only a
            // string converts.
            Assert.False(encoder.TryConvert(42, ConversionDirection.Out, out output));
            Assert.Null(output);
            Assert.False(stripper.TryConvert(null, ConversionDirection.Out, out output));
            Assert.True(stripper.TryConvert("<i>x</i>", ConversionDirection.Out, out output));
            Assert.Equal("x", output);
        }

        [Fact]
        public void ImageActionLinksWrapTheImageInARoutedAnchor()
        {
            var http = new TestHttpContext();
            // id = 5 fills the {id} slot, giving "/Orders/Edit/5". The html attributes land on the
            // img, not the anchor, and the alt text also becomes the title.
            string html = WebHost.Html<object>(http, null).ImageActionLink("~/img/edit.png", "Edit", "Edit", "Orders", new { id = 5 }, new { @class = "icon" }).ToHtmlString();
            // The Ajax form renders the same image, and only the anchor gains the onclick.
            string ajax = WebHost.Ajax(http).ImageActionLink("~/img/edit.png", "Edit", "Edit", "Orders", new { id = 5 }, Replace, new { @class = "icon" }).ToHtmlString();

            string image = "<img alt=\"Edit\" class=\"icon\" src=\"/img/edit.png\" title=\"Edit\" />";
            Assert.Equal("<a href=\"/Orders/Edit/5\">" + image + "</a>", html);
            Assert.Equal("<a href=\"/Orders/Edit/5\" " + OnClick + ">" + image + "</a>", ajax);
        }

        [Fact]
        public void ImageTextButtonsPlaceTheImageAsAsked()
        {
            var http = new TestHttpContext();
            var html = WebHost.Html<object>(http, null);
            var ajax = WebHost.Ajax(http);
            var options = new ImageTextButtonOptions { ImageName = "~/img/add.png", Text = "Add" };

            // Renders two anchors to the same action, separated by one space: one wraps the image
            // and one holds the text. The default orientation puts the image first.
            var left = html.ImageTextButton("Create", "Orders", options, null).ToHtmlString();
            var ajaxLeft = ajax.ImageTextButton("Create", "Orders", options, null, Replace).ToHtmlString();
            // The same options object is changed between calls, and each call reads its state at
            // that moment.
            options.ImageOrientation = ImageOrientation.Right;
            // With Right, the text link comes first; the extra html attributes (id "b") appear on
            // both the text anchor and the img.
            var right = html.ImageTextButton("Create", "Orders", options, null, new { id = "b" }).ToHtmlString();
            // With ShowImage off, only the text link is left.
            options.ShowImage = false;
            var none = html.ImageTextButton("Create", "Orders", options, null).ToHtmlString();

            string image = "<img alt=\"Add\" src=\"/img/add.png\" style=\"vertical-align: middle;\" title=\"Add\" />";
            Assert.Equal("<a href=\"/Orders/Create\">" + image + "</a> <a href=\"/Orders/Create\">Add</a>", left);
            Assert.Equal("<a href=\"/Orders/Create\" " + OnClick + ">" + image + "</a> <a href=\"/Orders/Create\" " + OnClick + ">Add</a>", ajaxLeft);
            Assert.Equal("<a href=\"/Orders/Create\" id=\"b\">Add</a> <a href=\"/Orders/Create\">" + image.Replace("src", "id=\"b\" src") + "</a>", right);
            Assert.Equal("<a href=\"/Orders/Create\">Add</a>", none);
        }

        [Fact]
        public void CheckBoxListsCheckTheGivenValues()
        {
            var items = new[] { new CheckBoxListItem { Value = "tea", Text = "Tea" }, new CheckBoxListItem { Value = "cake", Text = "Cake & cream" } };
            var html = WebHost.Html(new TestHttpContext(), new Order { Extras = new[] { "cake" } });

            // Explicit selected values win over the model: tea is checked and cake is not, even
            // though the model holds cake. The name is used as given, the item text is
            // HTML-encoded, and each input is followed by <br/>.
            Assert.Equal("<input checked=\"checked\" class=\"c\" name=\"extras\" type=\"checkbox\" value=\"tea\">Tea</input><br/>"
                + "<input class=\"c\" name=\"extras\" type=\"checkbox\" value=\"cake\">Cake &amp; cream</input><br/>",
                html.CheckBoxList("extras", items, new[] { "tea" }, new { @class = "c" }).ToHtmlString());
            // The For form takes the name from the property ("Extras") and the checked values from
            // the model.
            Assert.Equal("<input name=\"Extras\" type=\"checkbox\" value=\"tea\">Tea</input><br/>"
                + "<input checked=\"checked\" name=\"Extras\" type=\"checkbox\" value=\"cake\">Cake &amp; cream</input><br/>",
                html.CheckBoxListFor(o => o.Extras, items).ToHtmlString());

            var counts = new[] { new CheckBoxListItem { Value = "1", Text = "One" }, new CheckBoxListItem { Value = "2", Text = "Two" } };
            // The int 2 in the model checks the item whose Value is the string "2".
            Assert.Equal("<input name=\"Counts\" type=\"checkbox\" value=\"1\">One</input><br/>"
                + "<input checked=\"checked\" name=\"Counts\" type=\"checkbox\" value=\"2\">Two</input><br/>",
                WebHost.Html(new TestHttpContext(), new Order { Counts = new[] { 2 } }).CheckBoxListFor(o => o.Counts, counts).ToHtmlString());
            // A null model checks nothing and throws nothing.
            Assert.DoesNotContain("checked", WebHost.Html<Order>(new TestHttpContext(), null).CheckBoxListFor(o => o.Extras, items).ToHtmlString());
        }

        [Fact]
        public void EnumDropDownListsSelectTheGivenName()
        {
            var html = WebHost.Html<object>(new TestHttpContext(), null);

            // The selected option is matched by name; the anonymous object supplies the select's
            // attributes.
            Assert.Equal("<select name=\"size\"><option value=\"Small\">Small</option><option selected=\"selected\" value=\"Large\">Large</option></select>",
                html.EnumDropDownList(typeof(Size), "Large", new { name = "size" }).ToHtmlString());
            // Passing an enum value selects the same option as passing its name.
            Assert.Contains("<option selected=\"selected\" value=\"Large\">", html.EnumDropDownList(typeof(Size), Size.Large).ToHtmlString());
            // A type that is not an enum yields an empty string.
            Assert.Equal("", html.EnumDropDownList(typeof(string), "Large").ToHtmlString());
        }

        [Fact]
        public void EncodeKeepsLineBreaksSpacesAndLinks()
        {
            var html = WebHost.Html<object>(new TestHttpContext(), null);
            // 19 + 60 = 79 characters, longer than the 50-character link text, so it is truncated.
            string url = "http://example.org/" + new string('a', 60);

            // Passing true keeps only line breaks: the newline becomes <br/>, and the double space
            // stays raw.
            Assert.Equal("a&amp;b<br/>c  d", html.Encode("a&b" + Environment.NewLine + "c  d", true));
            // PreserveWhiteSpace turns each space into &nbsp;, so two spaces give two entities.
            Assert.Equal("a&amp;b<br/>c&nbsp;&nbsp;d", html.Encode("a&b" + Environment.NewLine + "c  d", HtmlEncodeOptions.PreserveLineBreaks | HtmlEncodeOptions.PreserveWhiteSpace));
            // ParseUrls wraps each URL in an anchor with the full URL in href and title. The long
            // one's text is cut to its first 50 characters plus "...", and the short one is shown
            // whole.
            Assert.Equal("see <a href='" + url + "' target='_blank' title='" + url + "'>" + url.Substring(0, 50) + "...</a>"
                + " and <a href='http://b.example.org/x' target='_blank' title='http://b.example.org/x'>http://b.example.org/x</a>",
                html.Encode("see " + url + " and http://b.example.org/x", HtmlEncodeOptions.ParseUrls));
            // The space after the URL becomes &nbsp;, while the spaces inside the generated anchor
            // tag are left alone.
            Assert.Equal("<a href='http://b.example.org/x' target='_blank' title='http://b.example.org/x'>http://b.example.org/x</a>&nbsp;next",
                html.Encode("http://b.example.org/x next", HtmlEncodeOptions.PreserveWhiteSpace | HtmlEncodeOptions.ParseUrls));
        }

        [Fact]
        public void CollectionItemsReusePostedIndexesAndRestoreThePrefix()
        {
            var http = new TestHttpContext();
            // The posted indexes are comma-separated, so the first two items reuse "a1" and "b2".
            http.TestRequest.Values["lines.index"] = "a1,b2";
            var html = WebHost.Html<object>(http, null);
            var prefixes = new List<string>();

            for (int i = 0; i < 3; i++)
            {
                // Each call takes the next posted index. Once the list runs out, a fresh
                // 36-character GUID-style index is used. Disposing restores the prefix to "".
                using (html.BeginCollectionItem("lines"))
                {
                    prefixes.Add(html.ViewData.TemplateInfo.HtmlFieldPrefix);
                }
                Assert.Equal("", html.ViewData.TemplateInfo.HtmlFieldPrefix);
            }

            Assert.Equal("lines[a1]", prefixes[0]);
            Assert.Equal("lines[b2]", prefixes[1]);
            Assert.Matches(@"^lines\[[0-9a-f-]{36}\]$", prefixes[2]);
            // Each item also writes a hidden "lines.index" input carrying its index to the view's
            // writer, starting with a1.
            Assert.StartsWith("<input autocomplete=\"off\" name=\"lines.index\" type=\"hidden\" value=\"a1\" />", html.ViewContext.Writer.ToString());
        }

        [Fact]
        public void BinaryResultsWriteBytesOrTransmitAFile()
        {
            var http = new TestHttpContext();
            var context = new ControllerContext { HttpContext = http };
            // Byte overload with a file name and true: the response is cleared, caching is set to
            // NoCache on a plain request, and the bytes go to OutputStream.
            new BinaryResult("text/plain", Encoding.ASCII.GetBytes("hello"), "a.txt", true).ExecuteResult(context);

            Assert.True(http.TestResponse.Cleared);
            Assert.Equal(HttpCacheability.NoCache, http.TestResponse.CachePolicy.Cacheability);
            Assert.Equal("text/plain", http.TestResponse.ContentType);
            // The true flag gives an attachment, and the file name is sent both quoted and in the
            // encoded filename* form.
            Assert.Equal("attachment;filename=\"a.txt\";filename*=UTF-8''a.txt", http.TestResponse.HeaderValues["content-disposition"]);
            Assert.Equal("hello", Encoding.ASCII.GetString(http.TestResponse.Output.ToArray()));

            var secure = new TestHttpContext();
            secure.TestRequest.Secure = true;
            // Path overload on a secure request: cacheability is left unset, the disposition is
            // inline, the name comes from the path, and "~/" resolves to "/" before transmitting.
            new BinaryResult("application/pdf", "~/files/report.pdf").ExecuteResult(new ControllerContext { HttpContext = secure });
            Assert.Null(secure.TestResponse.CachePolicy.Cacheability);
            Assert.Equal("inline;filename=\"report.pdf\";filename*=UTF-8''report.pdf", secure.TestResponse.HeaderValues["content-disposition"]);
            Assert.Equal("/files/report.pdf", secure.TestResponse.TransmittedFile);

            var plain = new TestHttpContext();
            // Without a file name, no content-disposition header is added.
            new BinaryResult("image/png", new byte[] { 1, 2 }).ExecuteResult(new ControllerContext { HttpContext = plain });
            Assert.Null(plain.TestResponse.HeaderValues["content-disposition"]);
            Assert.Equal(new byte[] { 1, 2 }, plain.TestResponse.Output.ToArray());
        }

        [Fact]
        public void RequireSslRedirectsRemotePlainRequests()
        {
            var remote = new TestHttpContext();
            var secure = new TestHttpContext();
            secure.TestRequest.Secure = true;
            var local = new TestHttpContext();
            local.TestRequest.Local = true;

            // Only the request that is neither secure nor local gets redirected.
            foreach (var http in new[] { remote, secure, local })
                new RequireSsl().OnActionExecuting(new ActionExecutingContext { HttpContext = http });

            // The redirect switches the scheme to https and drops port 8080, keeping the path and
            // query.
            Assert.Equal("https://shop.example.org/orders/list?page=2", remote.TestResponse.RedirectedTo);
            Assert.Null(secure.TestResponse.RedirectedTo);
            Assert.Null(local.TestResponse.RedirectedTo);
        }

        [Fact]
        public void PropertyPathForGivesTheMemberPath()
        {
            // A chain of member accesses gives a dotted path. A trailing method call breaks the
            // chain and yields "".
            Assert.Equal("Customer.Name", FoundationLib.Web.Mvc.ExpressionHelper.PropertyPathFor<Order, string>(x => x.Customer.Name));
            Assert.Equal("", FoundationLib.Web.Mvc.ExpressionHelper.PropertyPathFor<Order, string>(x => x.Customer.Name.Trim()));
        }
    }
}
