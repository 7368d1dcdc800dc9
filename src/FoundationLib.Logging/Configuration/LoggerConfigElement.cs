using System.Configuration;

namespace FoundationLib.Logging.Configuration
{
    /// <summary>
    /// One configured logger: its name, its kind ("technical" or "business"), the type name of its
    /// implementation, whether it is the default of its kind, and the category it writes under.
    /// </summary>
    public class LoggerConfigElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return this["name"] as string; }
        }

        [ConfigurationProperty("loggerType", IsRequired = true)]
        public string LoggerType
        {
            get { return this["loggerType"] as string; }
        }

        [ConfigurationProperty("implementation", IsRequired = true)]
        public string Implementation
        {
            get { return this["implementation"] as string; }
        }

        [ConfigurationProperty("isDefault", IsRequired = false, DefaultValue = false)]
        public bool IsDefault
        {
            get { return (bool)this["isDefault"]; }
        }

        [ConfigurationProperty("category", IsRequired = false)]
        public string Category
        {
            get { return this["category"] as string; }
        }
    }
}
