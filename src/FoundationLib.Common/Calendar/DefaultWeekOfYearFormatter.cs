using FoundationLib.Common.Extensions;

namespace FoundationLib.Common.Calendar
{
    public class DefaultWeekOfYearFormatter : WeekOfYearFormatter
    {
        /// <summary>
        /// Wording is relative to the current week. For example, a difference of 3 gives "In 3
        /// Weeks" and -2 gives "2 Weeks Ago".
        /// </summary>
        public override string Format(WeekOfYear value)
        {
            WeekOfYear compareValue = WeekOfYear.ThisWeek;

            // The int casts below drop any fractional part.
            double difference = value - compareValue;

            // All three comparisons fail only for NaN, which falls through to the plain "Week"
            // text.
            if (difference == 0)
            {
                // if they are equal then it is this week
                return "This Week";
            }
            else if (difference > 0)
            {
                // the value is greater than this week
                if (difference == 1)
                {
                    // it is next week
                    return "Next Week";
                }
                else
                {
                    // it is some other week in the future
                    return "In {0} Weeks".FormatWith((int)difference);
                }
            }
            else if (difference < 0)
            {
                // the value is earlier than this week but it could also be last year
                if (difference == -1)
                {
                    // it is last week
                    return "Last Week";
                }
                else
                {
                    // it is some other week in the past
                    return "{0} Weeks Ago".FormatWith(((int)difference) * -1);
                }
            }
            else
            {
                // should never get to this point
                return "Week {0}".FormatWith(value.ToString());
            }
        }
    }
}
