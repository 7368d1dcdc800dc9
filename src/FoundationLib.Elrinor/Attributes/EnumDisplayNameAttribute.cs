/*
 * Attaches a display name, optionally grouped under a category, to enum fields. Since
 * AllowMultiple is true, one field can carry several of these attributes, for example one per
 * category.
 */
namespace FoundationLib.Elrinor.Attributes {
    using System;


    [AttributeUsage(AttributeTargets.Field, Inherited=false, AllowMultiple=true)]
    public class EnumDisplayNameAttribute : Attribute
    {
        private string displayName;
        private string category;

        public EnumDisplayNameAttribute(string displayName)
        {
            this.displayName = displayName;
        }

        /// <summary>
        /// Chains to the single-argument constructor first, so the display name is set before the
        /// category.
        /// </summary>
        public EnumDisplayNameAttribute(string category, string displayName) : this(displayName)
        {
            this.category = category;
        }

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }
    }
}
