/*
 * We need a way to be able to identify elements uniquely based upon a collection index.
 * This is mostly useful for Editor Templates, and using JQuery to post collection values.
 */

using System;
using System.Web.Mvc;



namespace FoundationLib.Web.Mvc
{
    /// <summary>
    /// Sets the template field prefix and puts the previous one back on Dispose, so nested scopes
    /// unwind in order.
    /// </summary>
    internal class HtmlPrefixScope : IDisposable
    {
        private readonly TemplateInfo template;
        private readonly string previousPrefix;

        internal HtmlPrefixScope(TemplateInfo template, string prefix)
        {
            this.template = template;
            // The old prefix is saved before it is replaced, so it can be restored.
            this.previousPrefix = template.HtmlFieldPrefix;
            template.HtmlFieldPrefix = prefix;
        }

        #region System.IDisposable Members

        public void Dispose()
        {
            // Only the saved prefix is restored; disposing more than once sets it again to the
            // same value.
            template.HtmlFieldPrefix = previousPrefix;
        }

        #endregion
    }
}
