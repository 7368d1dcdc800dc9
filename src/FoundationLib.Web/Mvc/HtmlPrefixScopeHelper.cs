/*
 * Writes a hidden "<collection>.index" input for one collection item and switches the template
 * field prefix to "<collection>[<index>]" until the returned scope is disposed. Indexes are taken
 * in posted order from a queue shared across the request, so a redisplayed form reuses its item
 * names.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;



namespace FoundationLib.Web.Mvc
{
    public static class HtmlPrefixScopeHelper
    {
        private const string QUEUE_KEY = "_htmlPrefixScopeHelper_identifiers_";

        public static IDisposable BeginCollectionItem(this HtmlHelper helper, string collectionName)
        {
            FieldIdentifierQueue queue = new FieldIdentifierQueue(helper.ViewContext.HttpContext, collectionName, QUEUE_KEY + collectionName);

            // Example: posted "a,b" gives "a", then "b", then a new GUID.
            var itemIndex = queue.Count > 0 ? queue.Dequeue() : Guid.NewGuid().ToString();
            string collectionItemName = string.Format("{0}[{1}]", collectionName, itemIndex);

            TagBuilder indexField = new TagBuilder("input");
            indexField.MergeAttribute("type", "hidden");
            indexField.MergeAttribute("autocomplete", "off");
            indexField.MergeAttribute("name", string.Format("{0}.index", collectionName));
            indexField.MergeAttribute("value", helper.Encode(itemIndex));
            helper.ViewContext.Writer.WriteLine(indexField.ToString(TagRenderMode.SelfClosing));

            return new HtmlPrefixScope(helper.ViewData.TemplateInfo, collectionItemName);
        }
    }
}
