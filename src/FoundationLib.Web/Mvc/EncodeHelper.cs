using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Mvc.Ajax;
using System.Text.RegularExpressions;

namespace FoundationLib.Web.Mvc
{
    /// <summary>
    /// Description of EncodeHelper.
    /// </summary>
    public static class EncodeHelper
    {
        /// <summary>
        /// The "&amp;amp;" inside the character classes only adds the characters '&amp;', 'a', 'm',
        /// 'p' and ';' to each set, which lets URLs already HTML-encoded keep their "&amp;amp;"
        /// query separators. A URL ends before "&amp;nbsp;", the space that PreserveWhiteSpace
        /// writes.
        /// </summary>
        private const string URL_PATTERN = @"(http|ftp|https):\/\/[\w\-_]+(\.[\w\-_]+)+((?:(?!&nbsp;)[\w\-\.,@?^=%&amp;:/~\+#])*(?!&nbsp;)[\w\-\@?^=%&amp;/~\+#])?";

        /// <summary>
        /// Overload method for easy conversion.  We want to be able to use the options.
        /// </summary>
        /// <param name="helper">The Html Helper.</param>
        /// <param name="value">The value to encode.</param>
        /// <param name="preserveLineBreaks">Boolean to indicate to encode line break characters (\r\n).</param>
        /// <returns>The encoded string that can be safely rendered.</returns>
        public static string Encode(this HtmlHelper helper, string value, bool preserveLineBreaks)
        {
            // Casts to object so the call binds to the object overload.
            return Encode(helper, (object)value, preserveLineBreaks);
        }

        /// <summary>
        /// Overload method for easy conversion.  We want to be able to use the options.
        /// </summary>
        /// <param name="helper">The Html Helper.</param>
        /// <param name="value">The value to encode.</param>
        /// <param name="preserveLineBreaks">Boolean to indicate to encode line break characters (\r\n).</param>
        /// <returns>The encoded string that can be safely rendered.</returns>
        public static string Encode(this HtmlHelper helper, object value, bool preserveLineBreaks)
        {
            // false maps to the default flags value, so nothing but plain encoding is applied.
            return Encode(helper, value, preserveLineBreaks ? HtmlEncodeOptions.PreserveLineBreaks : default(HtmlEncodeOptions));
        }

        /// <summary>
        /// Sanitizes a string to allow for whitespace only (if so desired).  This method allows for fine-grained control
        /// on the behavior of encoding the given string.
        /// </summary>
        /// <param name="value">The value to encode.</param>
        /// <param name="preserveLineBreaks">Boolean to indicate to encode line break characters (\r\n).</param>
        /// <param name="preserveWhiteSpace">Boolean to indicate to encode white space (" " or "&nbsp").</param>
        /// <param name="parseUrls">Boolean to indicate to encode URL into HTML references.</param>
        /// <returns>The encoded string that can be safely rendered.</returns>
        public static string Encode(this HtmlHelper helper, string value, HtmlEncodeOptions options)
        {
            return Encode(helper, (object)value, options);
        }

        /// <summary>
        /// Sanitizes a string to allow for whitespace only (if so desired).  This method allows for fine-grained control
        /// on the behavior of encoding the given string.
        /// </summary>
        /// <param name="value">The value to encode.</param>
        /// <param name="preserveLineBreaks">Boolean to indicate to encode line break characters (\r\n).</param>
        /// <param name="preserveWhiteSpace">Boolean to indicate to encode white space (" " or "&nbsp").</param>
        /// <param name="parseUrls">Boolean to indicate to encode URL into HTML references.</param>
        /// <returns>The encoded string that can be safely rendered.</returns>
        public static string Encode(this HtmlHelper helper, object value, HtmlEncodeOptions options)
        {
            // Encode the basic value (we always want to encode)
            string retVal = helper.Encode(value);

            // Check to see if we need to encode new lines
            if (options.HasFlag(HtmlEncodeOptions.PreserveLineBreaks))
            {
                // Only Environment.NewLine is matched; a lone "\n" is left as is where the new
                // line is "\r\n".
                retVal = retVal.Replace(Environment.NewLine, "<br/>");
            }

            // Check to see if we need to encode white space
            if (options.HasFlag(HtmlEncodeOptions.PreserveWhiteSpace))
            {
                // Runs after the line-break step, so the space inside "<br/>" is never turned into
                // &nbsp;.
                retVal = retVal.Replace(" ", "&nbsp;");
            }

            // Check to see if we need to encode URLs into actual links
            if (options.HasFlag(HtmlEncodeOptions.ParseUrls))
            {
                // The regex
                Regex regex = new Regex(URL_PATTERN);

                // Match the collections
                MatchCollection matches = regex.Matches(retVal);

                // {0} is the full URL for href and title; {1} is the visible text, which may be
                // shortened.
                string repl = "<a href='{0}' target='_blank' title='{0}'>{1}</a>";

                string linkText;
                // Working from the last match back keeps earlier match indexes valid while the
                // later text grows.
                foreach (Match m in matches.Cast<Match>().Reverse())
                {
                    linkText = null;

                    // Check lengths, we want the anchor text to
                    // be 50 characters or less
                    if (m.Value.Length > 50)
                    {
                        // A 60-character URL shows its first 50 characters plus "...", 53 in all;
                        // href keeps the full URL.
                        linkText = m.Value.Substring(0, 50) + "...";
                    }
                    else
                    {
                        linkText = m.Value;
                    }

                    // Now replace the first occurence of that
                    // value from this position and forwards
                    retVal = regex.Replace(retVal, String.Format(
                        repl, m.Value, linkText), 1, m.Index);
                }
            }

            return retVal;
        }
    }
}
