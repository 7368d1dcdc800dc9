using System.Configuration;

namespace FoundationLib.Mail.Configuration
{
    /// <summary>
    /// Read from the "mailConnectorConfiguration" section. In debug mode nothing is sent.
    /// </summary>
    public class MailConnectorConfigSection : ConfigurationSection
    {
        /// <summary>
        /// Null when the section is absent or of another type.
        /// </summary>
        public static MailConnectorConfigSection FromConfiguration()
        {
            return ConfigurationManager.GetSection("mailConnectorConfiguration") as MailConnectorConfigSection;
        }

        [ConfigurationProperty("debug", IsRequired = false, DefaultValue = false)]
        public bool Debug
        {
            get { return (bool)this["debug"]; }
        }

        [ConfigurationProperty("smtp", IsRequired = true)]
        public SmtpConfigElement Smtp
        {
            get { return this["smtp"] as SmtpConfigElement; }
        }
    }
}
