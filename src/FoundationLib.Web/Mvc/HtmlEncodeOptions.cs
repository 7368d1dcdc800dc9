using System;

namespace FoundationLib.Web.Mvc
{
    /// <summary>
    /// What EncodeHelper keeps visible after encoding; the default value keeps nothing.
    /// </summary>
    [Flags]
    public enum HtmlEncodeOptions
    {
        PreserveLineBreaks = 1,
        PreserveWhiteSpace = 2,
        ParseUrls = 4
    }
}
