using System.Configuration;

namespace FoundationLib.Data.NHibernate.Configuration
{
    /// <summary>
    /// Represents a custom configuration section.
    /// </summary>
    public class NHibernateConfigSection : ConfigurationSection
    {
        /// <summary>
        /// Initializes a new instance of the NHibernateConfigSection class.
        /// </summary>
        public NHibernateConfigSection()
        {
        }

        /// <summary>
        /// Gets the file for this NHibernate config.
        /// </summary>
        [ConfigurationProperty("file", IsRequired = true)]
        public NHibernateConfigElement File
        {
            // This element is required, so a section without it fails when the configuration
            // loads.
            get { return this["file"] as NHibernateConfigElement; }
        }

        /// <summary>
        /// Reads values from NHibernate config section.
        /// </summary>
        /// <returns>An NHibernateConfigSection instance if successful, null otherwise.</returns>
        public static NHibernateConfigSection FromConfiguration()
        {
            // The section must be registered as "nhibernateConfiguration". If it is absent or of
            // another type, this returns null rather than throwing.
            return ConfigurationManager.GetSection("nhibernateConfiguration") as NHibernateConfigSection;
        }
    }
}
