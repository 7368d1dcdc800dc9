/*
 * Builds authorisation services by name. The authorisationConfiguration section is read on first
 * use, the named element's Implementation type is loaded and instantiated, and the element is
 * handed to the new service.
 */
namespace FoundationLib.Elrinor.Authorisation {
    using System;
    using System.Configuration;
    using Configuration;

    public static class AuthorisationManager
    {
        private static AuthorisationConfigSection configuration;

        private static void AssertConfigLoaded()
        {
            if (configuration == null) {
                configuration = AuthorisationConfigSection.FromConfiguration();
            }
        }

        public static IAuthorisationService ServiceFor(string name)
        {
            AssertConfigLoaded();

            var element = configuration.Services[name];
            // Passing true makes Type.GetType throw when the type name cannot be resolved, rather
            // than return null.
            var type = Type.GetType(element.Implementation, true);

            var service = Activator.CreateInstance(type) as IAuthorisationService;
            if (service != null) {
                service.Configuration = element;
            }

            return service;
        }
    }
}
