/*
 * Renders three HTML helpers and two converters with no web request and prints each result, so
 * their markup can be read on the console.
 */
using System;
using System.Web.Mvc;
using FoundationLib.Elrinor.Converters;
using FoundationLib.Web.Converters;
using FoundationLib.Web.Mvc;

namespace FoundationLib.Web.Example
{
    public enum Size { Small, Medium, Large }

    /// <summary>
    /// Exists only to hand HtmlHelper a view data container.
    /// </summary>
    public class Page : IViewDataContainer
    {
        public ViewDataDictionary ViewData { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            // These helpers need no request, so a bare view context serves.
            var html = new HtmlHelper(new ViewContext(), new Page { ViewData = new ViewDataDictionary() });

            // Medium is given as the selected value, and the anonymous object supplies the
            // element's name.
            Console.WriteLine("EnumDropDownList: " + html.EnumDropDownList(typeof(Size), "Medium", new { name = "size" }));
            Console.WriteLine("CheckBoxList: " + html.CheckBoxList("extras", new[]
                {
                    new CheckBoxListItem { Value = "tea", Text = "Tea" },
                    new CheckBoxListItem { Value = "cake", Text = "Cake" }
                }, new[] { "cake" }));
            Console.WriteLine("Encode: " + html.Encode("Fish & chips at http://example.org/menu", HtmlEncodeOptions.ParseUrls));

            IConverter encoder = new HtmlEncodeConverter { Options = HtmlEncodeConverterOptions.EncodeHtml | HtmlEncodeConverterOptions.EncodeLineBreaks };
            // Out is the direction for storing; both flags are set, so the markup and the line
            // break are both encoded.
            Console.WriteLine("HtmlEncodeConverter: " + encoder.Convert("<b>bold</b>\nnext line", ConversionDirection.Out));
            Console.WriteLine("StripHtmlConverter: " + new StripHtmlConverter().Convert("<p>Only <i>the</i> text</p>", ConversionDirection.Out));
        }
    }
}
