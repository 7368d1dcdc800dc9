/*
 * Declares Code Contracts for WeekOfYearFormatter.Format: callers must pass a non-null value and
 * implementations must return a non-null string.
 */
using System;

using System.Diagnostics.Contracts;

namespace FoundationLib.Common.Calendar
{
    [ContractClassFor(typeof(WeekOfYearFormatter))]
    internal abstract class WeekOfYearFormatterContract : WeekOfYearFormatter
    {
        public override string Format(WeekOfYear value)
        {
            Contract.Requires<ArgumentNullException>(value != null);
            Contract.Ensures(Contract.Result<string>() != null);
            return default(string);
        }
    }
}
