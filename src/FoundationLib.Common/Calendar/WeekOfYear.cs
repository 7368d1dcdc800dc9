using System;
using System.Globalization;
using FoundationLib.Common.Extensions;

namespace FoundationLib.Common.Calendar
{
    /// <summary>
    /// The week holding a given date, as the current culture counts weeks. Two weeks differ by
    /// the whole weeks between their first days, so the difference holds across a year's end.
    /// </summary>
    public class WeekOfYear
    {
        private DateTime firstDay;
        private int week;

        public WeekOfYear(DateTime date)
        {
            var firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            int offset = ((int)date.DayOfWeek - (int)firstDayOfWeek + 7) % 7;

            this.firstDay = date.Date.AddDays(-offset);
            this.week = date.WeekOfYear();
        }

        public static WeekOfYear ThisWeek
        {
            get { return new WeekOfYear(DateTime.Today); }
        }

        /// <summary>
        /// The difference in weeks, e.g. next week minus this week gives 1.
        /// </summary>
        public static double operator -(WeekOfYear a, WeekOfYear b)
        {
            return (a.firstDay - b.firstDay).TotalDays / 7;
        }

        public override string ToString()
        {
            return this.week.ToString();
        }
    }
}
