using System.Configuration;

namespace FoundationLib.Authorisation.Configuration
{
    /// <summary>
    /// One configured authorisation service: its name, the type name of its implementation, and
    /// the directory it asks (server, port, the user it binds as, where it searches and which
    /// attribute holds the user name).
    /// </summary>
    public class AuthorisationConfigElement : ConfigurationElement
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

        [ConfigurationProperty("server", IsRequired = false)]
        public string Server
        {
            get { return this["server"] as string; }
        }

        [ConfigurationProperty("port", IsRequired = false, DefaultValue = 389)]
        public int Port
        {
            get { return (int)this["port"]; }
        }

        [ConfigurationProperty("bindUserDn", IsRequired = false)]
        public string BindUserDn
        {
            get { return this["bindUserDn"] as string; }
        }

        [ConfigurationProperty("bindUserPassword", IsRequired = false)]
        public string BindUserPassword
        {
            get { return this["bindUserPassword"] as string; }
        }

        [ConfigurationProperty("baseDn", IsRequired = false)]
        public string BaseDn
        {
            get { return this["baseDn"] as string; }
        }

        [ConfigurationProperty("uidAttribute", IsRequired = false, DefaultValue = "uid")]
        public string UidAttribute
        {
            get { return this["uidAttribute"] as string; }
        }
    }
}
