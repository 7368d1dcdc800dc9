using System;
using System.Configuration;

namespace FoundationLib.Data.NHibernate.Configuration
{
    /// <summary>
    /// Represents a custom configuration element.
    /// </summary>
    public class NHibernateConfigElement : ConfigurationElement
    {
        /// <summary>
        /// Initializes a new instance of the NHibernateConfigElement class.
        /// </summary>
        public NHibernateConfigElement()
        {
        }

        /// <summary>
        /// Gets the resource for this NHibernate config.
        /// </summary>
        [ConfigurationProperty("resource", IsRequired = true, DefaultValue = "hibernate.cfg.xml")]
        public string Resource
        {
            // This names the NHibernate configuration to load. It is an embedded resource name
            // when an assembly is set, and a file path otherwise.
            get { return this["resource"] as string; }
        }

        /// <summary>
        /// Gets the assembly for this NHibernate config.
        /// </summary>
        [ConfigurationProperty("assembly", IsRequired = false, DefaultValue = null)]
        public string Assembly
        {
            // When this is null or whitespace, the resource is loaded as a configuration file
            // rather than from an assembly.
            get { return this["assembly"] as string; }
        }

        /// <summary>
        /// Gets the flush mode for this NHibernate Config.
        /// </summary>
        [ConfigurationProperty("flushMode", IsRequired = false, DefaultValue = global::NHibernate.FlushMode.Auto)]
        public global::NHibernate.FlushMode FlushMode
        {
            get
            {
                object value = this["flushMode"];
                // The stored value is already the enum when the default applies. A string is
                // parsed ignoring case, so "commit" and "Commit" both give FlushMode.Commit.
                if (value is global::NHibernate.FlushMode)
                {
                    return (global::NHibernate.FlushMode) value;
                }
                return (global::NHibernate.FlushMode) Enum.Parse(typeof(global::NHibernate.FlushMode), value as string, true);
            }
        }
    }
}
