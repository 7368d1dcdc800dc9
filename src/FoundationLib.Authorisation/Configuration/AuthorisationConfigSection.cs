/*
 * Config section that holds the named authorisation service entries under a required services
 * element, edited with add, remove and clear items.
 */
using System.Configuration;

namespace FoundationLib.Authorisation.Configuration
{
    public class AuthorisationConfigSection : ConfigurationSection
    {
        [ConfigurationProperty("services", IsRequired = true)]
        [ConfigurationCollection(typeof(AuthorisationConfigCollection),
                        AddItemName = "add",
                        RemoveItemName = "remove",
                        ClearItemsName = "clear")]
        public AuthorisationConfigCollection Services {
            get {
                return this["services"] as AuthorisationConfigCollection;
            }
        }

        public static AuthorisationConfigSection FromConfiguration()
        {
            // Yields null when the section is absent or has another type; AuthorisationManager
            // then keeps its cache empty and reads the section again on its next call.
            return ConfigurationManager.GetSection("authorisationConfiguration") as AuthorisationConfigSection;
        }
    }
}
