/*
 * Creates an authorisation service by name. The config section is read on first use and cached.
 * The named entry's Implementation type is loaded and instantiated, and the entry is then handed
 * to the new service.
 */
using FoundationLib.Authorisation.Configuration;
using System;

namespace FoundationLib.Authorisation
{
    public static class AuthorisationManager
    {
        private static AuthorisationConfigSection configuration;
        private static void AssertConfigLoaded()
        {
            if (configuration == null)
            {
                configuration = AuthorisationConfigSection.FromConfiguration();
            }
        }

        public static IAuthorisationService ServiceFor(string name)
        {
            AssertConfigLoaded();
            var elementConfig = configuration.Services[name];
            // Passing true makes an unresolvable type name throw instead of returning null; a type
            // that does not implement IAuthorisationService makes the cast below yield null.
            Type serviceType = Type.GetType(elementConfig.Implementation, true);
            var service = Activator.CreateInstance(serviceType) as IAuthorisationService;

            if (service != null)
            {
                service.Configuration = elementConfig;
            }

            return service;
        }
    }
}
