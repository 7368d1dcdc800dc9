/*
 * String helpers for casing the first letter, null-tolerant formatting, splitting over-long words
 * across lines and parsing Guids. Wrap keeps the words and their spacing, and inserts separators
 * only inside words longer than the limit.
 */
using System;
using System.Text;

namespace FoundationLib.Common.Extensions
{
    public static class StringExtensions
    {
        private const char ct_Space = ' ';

        public static string ToFirstUpper(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return value;

            // Uses the current culture. Null, empty and whitespace-only strings are returned
            // unchanged.
            return value[0].ToString().ToUpper() + value.Substring(1);
        }

        public static string ToFirstLower(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return value;

            return value[0].ToString().ToLower() + value.Substring(1);
        }

        public static string FormatWith(this string value, params object[] args)
        {
            if (value == null)
                return null;

            // A null format yields null rather than throwing.
            return string.Format(value, args);
        }

        public static string Wrap(this string value, int maxLineLength, string lineSeparator)
        {
            if (string.IsNullOrWhiteSpace(value))
                return value;

            var output = new StringBuilder();

            // Splits on single spaces only, so double spaces leave empty tokens that are kept, and
            // tabs or newlines do not count as breaks.
            var tokens = value.Split(ct_Space);

            bool bFirstToken = true;

            foreach (var token in tokens)
            {
                // put in space separator after every token but the first
                if (!bFirstToken)
                    output.Append(ct_Space);

                // Only tokens longer than the limit get separators, and shorter tokens are never
                // moved to a new line. For example, "abcdefg" with limit 3 gives 3 chunks: abc,
                // separator, def, separator, g.
                if (token.Length > maxLineLength)
                {
                    // token is longer than max allowed line length, so break it into smaller chunks

                    int chunks = (int)Math.Ceiling((double)token.Length / maxLineLength);

                    int start = 0;
                    for (int i = 0; i < chunks; i++)
                    {
                        start = i * maxLineLength;

                        if (i == chunks - 1)
                        {
                            // it is the last chunk, don't end with the line separator
                            output.Append(token.Substring(start));
                        }
                        else
                        {
                            // append the chunk plus the line separator
                            output.Append(token.Substring(start, maxLineLength)).Append(lineSeparator);
                        }
                    }
                }
                else
                {
                    // token is OK as-is
                    output.Append(token);
                }

                // no more first tokens
                bFirstToken = false;
            }

            return output.ToString();
        }

        public static Guid ToGuid(this string value)
        {
            // Unparseable strings give Guid.Empty instead of an exception.
            return value.ToGuid(false);
        }

        public static Guid ToGuid(this string value, bool throwOnError)
        {
            Guid result = Guid.Empty;

            // On a parse failure the result stays Guid.Empty, which is returned unless
            // throwOnError is set.
            bool parsed = Guid.TryParse(value, out result);

            if (!parsed)
            {
                if (throwOnError)
                    throw new FormatException("The format of g is invalid.");
            }

            return result;
        }

        public static string Wrap(this string value, int maxLineLength)
        {
            // Breaks with Environment.NewLine, so the output differs between platforms.
            return value.Wrap(maxLineLength, Environment.NewLine);
        }
    }
}
