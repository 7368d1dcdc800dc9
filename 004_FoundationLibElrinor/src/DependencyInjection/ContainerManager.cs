namespace FoundationLib.Elrinor.DependencyInjection {
    using System.Collections.Generic;
    using Configuration;
    using System;
    using ContainerConfigElement = FoundationLib.Common.DependencyInjection.Configuration.IocConfigElement;
    using IContainer = FoundationLib.Common.DependencyInjection.IIocContainer;

    public static class ContainerManager
    {
        private static ContainerConfigSection configuration;
        private static Dictionary<string, IContainer> containers;

        /// <summary>
        /// Containers are filled once from configuration and then shared by every caller.
        /// </summary>
        static ContainerManager()
        {
            containers = new Dictionary<string, IContainer>();
        }

        private static void EnsureConfigurationLoaded()
        {
            if(configuration != null) return;

            configuration = ContainerConfigSection.FromConfiguration();
            if(configuration == null) {
                throw new InvalidOperationException("Failed to load IOC container configuration.");
            }
        }

        private static void EnsureContainersCreated()
        {
            EnsureConfigurationLoaded();

            // A non-empty dictionary means containers were already built, so configuration is read
            // only once.
            if(containers.Count > 0) return;

            foreach (ContainerConfigElement element in configuration.Containers) {
                // The type name is matched case-insensitively, and an unknown type throws.
                var type = Type.GetType(element.Implementation, true, true);
                var container = Activator.CreateInstance(type) as IContainer;
                if(container == null)
                    throw new InvalidCastException(string.Format(
                        "{0} does not implement the IIocContainer interface.", type.Name
                        ));

                container.Initialise();

                // If a name is repeated, the later container replaces the earlier one.
                if (!containers.ContainsKey(element.Name))
                    containers.Add(element.Name, container);
                else
                    containers[element.Name] = container;
            }
        }

        public static IContainer GetContainer(string name)
        {
            EnsureContainersCreated();
            // An unknown name throws KeyNotFoundException.
            return containers[name];
        }

        public static IContainer DefaultContainer
        {
            get
            {
                EnsureContainersCreated();

                var element = configuration.Containers.Default;
                // Returns null when no container is marked as default.
                if(element == null)
                    return null;

                return containers[element.Name];
            }
        }
    }
}
