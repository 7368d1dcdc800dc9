using System;

namespace FoundationLib.Web.Converters
{
    /// <summary>
    /// What HtmlEncodeConverter encodes besides the HTML itself.
    /// </summary>
    [Flags]
    public enum HtmlEncodeConverterOptions
    {
        EncodeHtml = 1,
        EncodeLineBreaks = 2
    }
}
