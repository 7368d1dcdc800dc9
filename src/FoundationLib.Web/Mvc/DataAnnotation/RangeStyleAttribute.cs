using System;
using System.Web.Mvc;

namespace FoundationLib.Web.Mvc.DataAnnotation
{
    /// <summary>
    ///  Serves as an indicator to get the style that should be applied based upon a data value.  This is useful for assigning background color based upon that data.
    /// </summary>
    [global::System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class RangeStyleAttribute : Attribute
    {

        /// <summary>
        /// The range is half-open: min is inside, max is outside.
        /// </summary>
        private double min;
        private double max;
        private string style;

        public RangeStyleAttribute(double min, double max, string style)
        {
            this.min = min;
            this.max = max;
            this.style = style;
        }

        /// <summary>
        /// Int overload so attribute usages can pass whole-number literals without a cast.
        /// </summary>
        public RangeStyleAttribute(int min, int max, string style)
            : this((double)min, (double)max, style)
        {
        }

        /// <summary>
        /// Float overload so attribute usages can pass float literals; the values are widened to
        /// double.
        /// </summary>
        public RangeStyleAttribute(float min, float max, string style)
            : this((double)min, (double)max, style)
        {
        }

        /// <summary>
        ///  Gets the minimum range value.
        /// </summary>
        public double Min
        {
            get { return this.min; }
        }

        /// <summary>
        ///  Gets the maximum range value.
        /// </summary>
        public double Max
        {
            get { return this.max; }
        }

        /// <summary>
        ///  Gets the style that should be applied if the value is within range.
        /// </summary>
        public string Style
        {
            get { return this.style; }
        }

        /// <summary>
        ///  Performs the validation on the value.  An out string variable is used to indicate the actual style that was discovered.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="style"></param>
        /// <returns>bool - Indicates if the assignment was successful ("In Range").</returns>
        internal bool Test(object value, out string style)
        {
            // style is cleared first so it is null on every false return.
            style = null;
            if (value == null)
            {
                return false;
            }
            // Values go through ToString and back to double, so any type whose text parses as a
            // number can be tested.
            string strActual = value.ToString();

            double actual = 0;
            // TryParse uses the current culture, so decimal separators in the text must match it.
            if (!double.TryParse(strActual, out actual))
            {
                return false;
            }
            // With min 0 and max 10, 0 and 9.99 match and 10 does not; when min is not below max,
            // nothing matches.
            if (actual >= min && actual < max)
            {
                style = this.style;
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
