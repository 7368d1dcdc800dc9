/*
 * Maps the authorisationConfiguration section of the application config, whose required services
 * element holds add, remove and clear entries collected into an AuthorisationConfigCollection.
 */
namespace FoundationLib.Elrinor.Authorisation.Configuration {
    using System.Configuration;
    
    public class AuthorisationConfigSection : ConfigurationSection
    {
        public static AuthorisationConfigSection FromConfiguration()
        {
            // Returns null when the section is missing or is not of this type.
            return ConfigurationManager.GetSection("authorisationConfiguration") as AuthorisationConfigSection;
        }

        [ConfigurationProperty("services", IsRequired=true)]
        [ConfigurationCollection(typeof(AuthorisationConfigCollection), AddItemName="add", RemoveItemName="remove", ClearItemsName="clear")]
        public AuthorisationConfigCollection Services
        {
            get
            {
                return this["services"] as AuthorisationConfigCollection;
            }
        }
    }
}
