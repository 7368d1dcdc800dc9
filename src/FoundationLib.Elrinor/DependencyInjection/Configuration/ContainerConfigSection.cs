/*
 * Maps the iocConfiguration section of the application config, whose required containers element
 * holds add, remove and clear entries collected into a ContainerConfigElementCollection.
 */
namespace FoundationLib.Elrinor.DependencyInjection.Configuration
{
    using System.Configuration;

    public class ContainerConfigSection : ConfigurationSection
    {
        [ConfigurationProperty("containers", IsRequired = true)]
        [ConfigurationCollection(typeof(ContainerConfigElementCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public ContainerConfigElementCollection Containers
        {
            get
            {
                return this["containers"] as ContainerConfigElementCollection;
            }
        }

        public static ContainerConfigSection FromConfiguration()
        {
            // Returns null when the section is missing or of another type; ContainerManager treats
            // that as an error.
            return ConfigurationManager.GetSection("iocConfiguration") as ContainerConfigSection;
        }
    }
}
