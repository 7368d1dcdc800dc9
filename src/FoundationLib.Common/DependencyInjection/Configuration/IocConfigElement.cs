using System.Configuration;

namespace FoundationLib.Common.DependencyInjection.Configuration
{
    /// <summary>
    /// One configured container: its name, the type name of its IIocContainer implementation, and
    /// whether it is the default.
    /// </summary>
    public class IocConfigElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return this["name"] as string; }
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
    }
}
