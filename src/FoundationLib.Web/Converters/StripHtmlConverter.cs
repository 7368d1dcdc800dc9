using System;
using System.Text.RegularExpressions;
using FoundationLib.Elrinor.Converters;

namespace FoundationLib.Web.Converters
{
    /// <summary>
    ///  Strips a string of its HTML tags, only allowing plain text.
    /// </summary>
    public class StripHtmlConverter : IConverter
    {
        /// <summary>
        ///  This converter does NOT have options!
        /// </summary>
        public bool SupportsOptions
        {
            // Callers should check this before touching Options, which throws either way.
            get { return false; }
        }

        /// <summary>
        ///  This converter does NOT have options!
        /// </summary>
        public object Options
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        ///  Convert the given input and return the HTML stripped value.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public object Convert(object input, ConversionDirection direction)
        {
            if (!(input is string))
            {
                // Null also fails the is test, so the null check below is never reached with a
                // null input.
                throw new ArgumentException("Input value is not a string.", "input");
            }
            
            // If the input is actually null, then forget about it.
            string value = input as string;
            if (value == null)
            {
                return null;
            }

            // Empty input is returned as is, before any regex is built.
            if (value == string.Empty)
            {
                return string.Empty;
            }

            // Create the regex.
            string pattern = "<(.|\\n)*?>";
            // The lazy match removes each run from "<" up to the nearest ">", newlines included;
            // "a<b>c</b>" gives "ac", and a lone "<" with no ">" is left in place.
            Regex regex = new Regex(pattern);

            // Now that it has been replaced, we can return a value.
            return regex.Replace(value, string.Empty);
        }

        /// <summary>
        ///  Convert the input and if exception occurs, return false.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool TryConvert(object input, ConversionDirection direction, out object output)
        {
            // Any failure comes back as false with a null output rather than an exception.
            try
            {
                output = Convert(input, direction);
                return true;
            }
            catch (Exception)
            {
                // Do not throw an exception, just return false
                output = null;
                return false;
            }
        }
    }
}
