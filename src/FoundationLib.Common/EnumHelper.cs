using FoundationLib.Common.Attributes;
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace FoundationLib.Common
{
    public static class EnumHelper
    {
        public static string GetDisplayName(Type enumType, object value)
        {
            return GetDisplayName(enumType, null, value);
        }

        /// <summary>
        /// Returns the value's display names joined by ", ", or an empty string when no name
        /// matches a field.
        /// </summary>
        public static string GetDisplayName(Type enumType, string category, object value)
        {
            // Only enums marked with FlagsAttribute are split into their set flags.
            var flagsAttribute = enumType.GetCustomAttributes(typeof(FlagsAttribute), false).FirstOrDefault() as FlagsAttribute;
            var enumValueNames = new List<string>();

            if (flagsAttribute == null)
            {
                // enum value represents a single value; an undefined value has no name
                var enumValueName = Enum.GetName(enumType, value);
                if (enumValueName != null)
                    enumValueNames.Add(enumValueName);
            }
            else
            {
                // enum value represents a combination of values of the same enum
                var enumValueName = Enum.Format(enumType, value, "g");
                // Format "g" lists flags as "A, B", hence the split and the Trim below. A value
                // with undefined bits comes back as a number, which matches no field and is
                // dropped.
                enumValueNames.AddRange(enumValueName.Split(','));
            }

            var displayNames = new List<string>();

            foreach (var enumValueName in enumValueNames)
            {
                var name = enumValueName.Trim();

                // A name with no public static field is skipped silently.
                var field = enumType.GetField(name, BindingFlags.Public | BindingFlags.Static);

                if (field != null)
                {
                    var attributes = field.GetCustomAttributes(typeof(EnumDisplayNameAttribute), false).Cast<EnumDisplayNameAttribute>().ToArray();

                    // if there are no attributes for this enum value, then choose the enum value name as the display name
                    if (attributes.Length == 0)
                    {
                        displayNames.Add(name);
                    }
                    else
                    {
                        // With no category, the first attribute reflection returns is used,
                        // whatever its category.
                        string displayName = null;
                        // Here only null means no category; an empty string is compared literally
                        // against Category.
                        if (category != null)
                        {
                            // match the given category
                            displayName = attributes.Where(x => x.Category == category).Select(x => x.DisplayName).FirstOrDefault();
                        }
                        else
                        {
                            // take the first display name
                            displayName = attributes.Select(x => x.DisplayName).FirstOrDefault();
                        }

                        // if the category doesn't have an display name or there are no display names at all, fall back to the enum value name
                        if (displayName == null)
                            displayNames.Add(name);
                        else
                            displayNames.Add(displayName);
                    }
                }
            }

            return string.Join(", ", displayNames);
        }

        /// <summary>
        /// Returns one entry per declared name, in Enum.GetNames order, so aliases sharing a value
        /// each get their own entry.
        /// </summary>
        public static string[] GetDisplayNames(Type enumType, string category)
        {
            var enumValueNames = Enum.GetNames(enumType);

            var displayNames = new List<string>();

            foreach (var enumValueName in enumValueNames)
            {
                var field = enumType.GetField(enumValueName, BindingFlags.Public | BindingFlags.Static);

                // Falling back to the name keeps the result aligned with Enum.GetNames.
                if (field == null)
                    displayNames.Add(enumValueName);
                else
                {
                    var attributes = field.GetCustomAttributes(typeof(EnumDisplayNameAttribute), false).Cast<EnumDisplayNameAttribute>().ToArray();

                    // if there are no attributes for this enum value, then choose the enum value name as the display name
                    if (attributes.Length == 0)
                        displayNames.Add(enumValueName);
                    else
                    {
                        string displayName = null;
                        // Unlike GetDisplayName, an empty or whitespace category counts as no
                        // category.
                        if (!string.IsNullOrWhiteSpace(category))
                        {
                            // match the given category
                            displayName = attributes.Where(x => x.Category == category).Select(x => x.DisplayName).FirstOrDefault();

                        }
                        else
                        {
                            //take the first display name
                            displayName = attributes.Select(x => x.DisplayName).FirstOrDefault();
                        }

                        // if the category doesn't have an display name or there are no display names at all, fall back to the enum value name
                        if (displayName == null)
                        {
                            // A matching attribute whose DisplayName is null also falls back here.
                            displayName = enumValueName;
                        }

                        displayNames.Add(displayName);
                    }
                }
            }

            return displayNames.ToArray();
        }

        public static string[] GetDisplayNames(Type enumType)
        {
            return GetDisplayNames(enumType, null);
        }
    }
}
