/*
 * Turns seconds since the Unix epoch into a DateTime of Unspecified kind, reversing
 * ToUnixTimestamp.
 */
using System;

namespace FoundationLib.Common.Extensions
{
    public static class Int32Extensions
    {
        public static DateTime ToDateTime(this Int32 value)
        {
            DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return date.AddSeconds(value);
        }
    }
}
