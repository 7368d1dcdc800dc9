/*
 * Attaches a display name, optionally tagged with a category, to an enum field. Several can sit on
 * one field because AllowMultiple is true. EnumHelper then takes the first one, or the first with
 * a matching category, and falls back to the field name.
 */
namespace FoundationLib.Common.Attributes
{
    /// <summary>
    /// A simple attribute class for storing String Values
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
    public class EnumDisplayNameAttribute : System.Attribute
    {
        private string displayName;
        private string category;

        public EnumDisplayNameAttribute(string displayName)
        {
            this.displayName = displayName;
        }

        public EnumDisplayNameAttribute(string category, string displayName)
            : this(displayName)
        {
            this.category = category;
        }

        public string DisplayName
        {
            get { return this.displayName; }
        }

        public string Category
        {
            get { return this.category; }
            set { this.category = value; }
        }
    }
}
