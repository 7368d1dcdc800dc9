/*
 * Exposes the SMTP settings as typed properties, each read from the attribute of the same name.
 * Optional settings fall back to their declared defaults, so an element with only host and
 * senderEmail still yields port 25, a timeout of 100 seconds and every flag false. The
 * configuration system rejects an element that lacks either required attribute.
 */
using System.Configuration;

namespace FoundationLib.Mail.Configuration
{
    /// <summary>
    /// The SMTP server, its credentials, and the sender; Timeout is in seconds.
    /// </summary>
    public class SmtpConfigElement : ConfigurationElement
    {
        [ConfigurationProperty("host", IsRequired = true)]
        public string Host
        {
            get { return this["host"] as string; }
        }

        [ConfigurationProperty("port", IsRequired = false, DefaultValue = 25)]
        public int Port
        {
            get { return (int)this["port"]; }
        }

        [ConfigurationProperty("enableSsl", IsRequired = false, DefaultValue = false)]
        public bool EnableSsl
        {
            get { return (bool)this["enableSsl"]; }
        }

        [ConfigurationProperty("useDefaultCredentials", IsRequired = false, DefaultValue = false)]
        public bool UseDefaultCredentials
        {
            get { return (bool)this["useDefaultCredentials"]; }
        }

        /// <summary>
        /// Given in seconds, not milliseconds.
        /// </summary>
        [ConfigurationProperty("timeout", IsRequired = false, DefaultValue = 100)]
        public int Timeout
        {
            get { return (int)this["timeout"]; }
        }

        /// <summary>
        /// Username and password are both optional and are read as given, with no check that one
        /// comes with the other.
        /// </summary>
        [ConfigurationProperty("username", IsRequired = false)]
        public string Username
        {
            get { return this["username"] as string; }
        }

        [ConfigurationProperty("password", IsRequired = false)]
        public string Password
        {
            get { return this["password"] as string; }
        }

        [ConfigurationProperty("enableAsyncSend", IsRequired = false, DefaultValue = false)]
        public bool EnableAsyncSend
        {
            get { return (bool)this["enableAsyncSend"]; }
        }

        /// <summary>
        /// Required together with host; senderName is optional.
        /// </summary>
        [ConfigurationProperty("senderEmail", IsRequired = true)]
        public string SenderEmail
        {
            get { return this["senderEmail"] as string; }
        }

        [ConfigurationProperty("senderName", IsRequired = false)]
        public string SenderName
        {
            get { return this["senderName"] as string; }
        }
    }
}
