/*
 * Reads the "iocConfiguration" section from application configuration and exposes its required
 * "containers" collection, whose entries use the add, clear and remove element names.
 */
using System.Configuration;

namespace FoundationLib.Common.DependencyInjection.Configuration
{
    public class IocConfigSection : ConfigurationSection
    {
        /// <summary>
        /// Gets the configuration from the configuration section
        /// </summary>
        /// <returns></returns>
        public static IocConfigSection FromConfiguration()
        {
            // The as cast yields null when the section is absent or has another type, so callers
            // must check the result.
            return ConfigurationManager.GetSection("iocConfiguration") as IocConfigSection;            
        }

        /// <summary>
        /// Gets the container configuration elements
        /// </summary>
        [ConfigurationCollection(typeof(IocConfigElementCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        [ConfigurationProperty("containers", IsRequired = true)]
        public IocConfigElementCollection Containers
        {
            get { return this["containers"] as IocConfigElementCollection; }
        }
    }
}
