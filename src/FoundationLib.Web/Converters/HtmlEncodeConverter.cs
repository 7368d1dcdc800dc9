using System;
using FoundationLib.Elrinor.Converters;
using System.Web.UI;


namespace FoundationLib.Web.Converters
{
    /// <summary>
    ///  Wrapper for different behaviors when encoding/decoding HTML text.
    /// </summary>
    public class HtmlEncodeConverter : IConverter
    {
        /// <summary>
        /// Defaults to EncodeHtml alone, so line breaks are left untouched until Options is set
        /// with EncodeLineBreaks.
        /// </summary>
        private HtmlEncodeConverterOptions options;

        public HtmlEncodeConverter()
        {
            options = HtmlEncodeConverterOptions.EncodeHtml;
        }

        #region IConverter Members

        /// <summary>
        ///  This converter has options!
        /// </summary>
        public bool SupportsOptions
        {
            get { return true; }
        }

        /// <summary>
        ///  Convert the given input using the given conversion direction.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public object Convert(object input, ConversionDirection direction)
        {
            // A null input is not a string under the is test, so null is rejected here as well.
            if (!(input is string))
            {
                throw new ArgumentException("The input must be a string.", "input");
            }

            string value = input as string;
            

            string output = null;

            // Use the options to figure out what kind of encoding to apply.
            if (direction == ConversionDirection.In)
            {
                output = value;

                // If we are encoding line breaks, then let's do that as well.
                if ((this.options & HtmlEncodeConverterOptions.EncodeLineBreaks) == HtmlEncodeConverterOptions.EncodeLineBreaks)
                {
                    // Only these three exact spellings are turned back into new lines; case or
                    // spacing variants such as "<BR>" stay as text. This comes before decoding, so
                    // an encoded break tag that the user wrote stays text.
                    output = output.Replace("<br/>", Environment.NewLine).Replace("<br>", Environment.NewLine).Replace("<br />", Environment.NewLine);
                }

                //  Send the result back to the user in viewable form
                output = System.Web.HttpUtility.HtmlDecode(output);
            }
            else //  direction == ConversionDirection.Out
            {
                //  Encode the html tags in the value, so it can be stored in the database
                output = System.Web.HttpUtility.HtmlEncode(value);

                // If we are encoding line breaks, then let's do that as well.
                if ((this.options & HtmlEncodeConverterOptions.EncodeLineBreaks) == HtmlEncodeConverterOptions.EncodeLineBreaks)
                {
                    // Carriage returns are dropped first, so "a\r\nb" becomes "a<br/>b" with a
                    // single break.
                    output = output.Replace("\r", "").Replace("\n", "<br/>");
                }
            }

            // In restores line breaks then decodes; Out encodes then adds breaks, so the <br/>
            // tags added here are never themselves encoded.
            return output;
        }

        /// <summary>
        ///  Convert the input and if exception occurs, return false.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool TryConvert(object input, ConversionDirection direction, out object output)
        {
            // Any failure, including a non-string input, comes back as false with a null output.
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

        /// <summary>
        ///  Gets/sets the options.
        /// </summary>
        public object Options
        {
            get
            {
                return this.options;
            }
            set
            {
                // The value is cast directly, so anything other than a HtmlEncodeConverterOptions
                // value throws InvalidCastException.
                this.options = (HtmlEncodeConverterOptions)value;
            }
        }

        #endregion
    }
}
