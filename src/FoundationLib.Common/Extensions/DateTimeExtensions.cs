/*
 * Date and time helpers: relative descriptions of a moment, parsing of split date and time
 * strings, culture week numbers and Unix seconds. DifferenceFromNow compares a value with the
 * local clock, picks days, hours, minutes or a fallback format, and joins a prefix, a count and a
 * suffix.
 */
using System;
using System.Globalization;
using System.Text;

namespace FoundationLib.Common.Extensions
{
    public static class DateTimeExtensions
    {
        public static string DifferenceFromNow(this DateTime value, string dateTimeFormat, double maxDays, double maxHours)
        {
            // This is local time. DateTime comparison ignores Kind, so a UTC value is compared as
            // if it were local.
            DateTime currentDateTime = DateTime.Now;
            string preAmount = null;
            string postAmount = null;
            string units = null;
            int intValue = 0;

            if (currentDateTime < value) // value is later than now (i.e. it is in the future)
            {
                preAmount = "In ";
                postAmount = "";
            }
            else if (currentDateTime > value) // value is earlier than now (i.e. it is in the past)
            {
                preAmount = "";
                postAmount = " ago";
            }
            else
            {
                preAmount = "";
                postAmount = "";
                units = "Now";
            }

            if (string.IsNullOrEmpty(units))
            {
                var difference = value > currentDateTime ? value - currentDateTime : currentDateTime - value;

                // Days are tested first. A gap of 1.5 days with maxDays 7 rounds away from zero to
                // 2, giving "2 days ago".
                if (difference >= TimeSpan.FromDays(1) && difference <= TimeSpan.FromDays(maxDays))
                {
                    // Computer - maxDays Days Ago
                    intValue = (int)System.Math.Round(difference.TotalDays, 0, MidpointRounding.AwayFromZero);
                    units = (intValue == 1 ? "day" : "days");
                }
                else if (difference <= TimeSpan.FromHours(maxHours))
                {
                    // Computer - maxHours hours Ago
                    if (difference < TimeSpan.FromHours(1))
                    {
                        // Minutes round to even, so 0.5 gives "0 minutes" and 1.5 gives 2.
                        intValue = (int)System.Math.Round(difference.TotalMinutes, 0, MidpointRounding.ToEven);
                        units = (intValue == 1 ? "minute" : "minutes");
                    }
                    else
                    {
                        // Hours round away from zero, so a gap of 2.5 hours in the past gives "3
                        // hours ago".
                        intValue = (int)System.Math.Round(difference.TotalHours, 0, MidpointRounding.AwayFromZero);
                        units = (intValue == 1 ? "hour" : "hours");
                    }
                }
                else if (difference > TimeSpan.FromHours(maxHours) && difference < TimeSpan.FromDays(1))
                {
                    // Computer - Less than 1 day Ago
                    preAmount += (preAmount == "" ? "Less than " : "less than ");
                    // Reached only when maxHours is under 24 and the gap exceeds it. For example,
                    // maxHours 6 and a gap of 10 hours in the past gives "Less than 1 day ago".
                    intValue = 1;
                    units = "day";
                }
                else
                {
                    // Computer - Oct 10th
                    return value.ToString(dateTimeFormat);
                }

                // Puts the count placeholder ahead of the unit. The "Now" path skips this, so its
                // text has no placeholder and AppendFormat leaves it as is.
                units = "{0} " + units;
            }

            StringBuilder sb = new StringBuilder();

            sb.Append(preAmount);
            sb.AppendFormat(units, intValue);
            sb.Append(postAmount);

            return sb.ToString();
        }

        public static string DifferenceFromNow(this DateTime value, string dateTimeFormat, double maxDays)
        {
            return value.DifferenceFromNow(dateTimeFormat, maxDays, 24);
        }

        public static string DifferenceFromNow(this DateTime value, string dateTimeFormat)
        {
            return value.DifferenceFromNow(dateTimeFormat, 7, 24);
        }

        public static DateTime? TryCreate(string dateString, string timeString)
        {
            // The parts are joined with a space and parsed with the current culture, and a failure
            // returns null rather than throwing.
            string dateTimeString = dateString + " " + timeString;
            DateTime outDate = DateTime.MinValue;
            if (DateTime.TryParse(dateTimeString, out outDate))
            {
                return outDate;
            }
            return null;
        }

        public static int WeekOfYear(this DateTime value)
        {
            var ci = CultureInfo.CurrentCulture;

            return ci.Calendar.GetWeekOfYear(value, ci.DateTimeFormat.CalendarWeekRule, ci.DateTimeFormat.FirstDayOfWeek);
        }

        public static int ToUnixTimestamp(this DateTime value)
        {
            var unixTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);

            // Floor counts pre-1970 instants toward the earlier second, so -0.5 s gives -1. Kind
            // is ignored, so a local value is treated as if it were UTC.
            return (int)Math.Floor((value - unixTime).TotalSeconds);
        }
    }
}
