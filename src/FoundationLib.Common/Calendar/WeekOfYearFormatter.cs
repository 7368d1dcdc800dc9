/*
 * Abstract base for turning a WeekOfYear into display text.
 */
using FoundationLib.Common.Extensions;

namespace FoundationLib.Common.Calendar
{
    public abstract class WeekOfYearFormatter
    {
        public abstract string Format(WeekOfYear value);
    }
}
