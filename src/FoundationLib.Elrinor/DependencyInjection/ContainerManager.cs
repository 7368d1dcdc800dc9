/*
 * Creates every IOC container listed in the iocConfiguration section on first use and serves them
 * by name or as the configured default. Each request first makes sure the set is built: the
 * section is loaded, each element's type is instantiated and initialised, and the finished set
 * replaces the empty dictionary in one step.
 */
namespace FoundationLib.Elrinor.DependencyInjection {
    using System.Collections.Generic;
    using Configuration;
    using System;
    using ContainerConfigElement = FoundationLib.Common.DependencyInjection.Configuration.IocConfigElement;
    using IContainer = FoundationLib.Common.DependencyInjection.IIocContainer;

    public static class ContainerManager
    {
        /// <summary>
        /// Assigned on each load attempt; a failed load leaves it null, so the next call tries
        /// again.
        /// </summary>
        private static ContainerConfigSection configuration;
        private static Dictionary<string, IContainer> containers;
        private static readonly object syncRoot = new object();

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
            // One caller at a time, so concurrent first calls build the containers once.
            lock(syncRoot) {
                EnsureConfigurationLoaded();

                // A non-empty dictionary means an earlier call finished building. With no
                // containers configured it stays empty, and the loop runs again on each call.
                if(containers.Count > 0) return;

                // Kept only once all of them were built, so a failure leaves none behind and the
                // next call tries them all again.
                var created = new Dictionary<string, IContainer>();
                foreach (ContainerConfigElement element in configuration.Containers) {
                    // The two true flags make Type.GetType throw on an unresolvable name and match
                    // the type name ignoring case.
                    var type = Type.GetType(element.Implementation, true, true);
                    var container = Activator.CreateInstance(type) as IContainer;
                    if(container == null)
                        throw new InvalidCastException(string.Format(
                            "{0} does not implement the IIocContainer interface.", type.Name
                            ));

                    container.Initialise();

                    // A repeated Name keeps the container built last for it.
                    if (!created.ContainsKey(element.Name))
                        created.Add(element.Name, container);
                    else
                        created[element.Name] = container;
                }
                containers = created;
            }
        }

        public static IContainer GetContainer(string name)
        {
            EnsureContainersCreated();
            // The Dictionary indexer throws KeyNotFoundException for a name that is not
            // configured.
            return containers[name];
        }

        public static IContainer DefaultContainer
        {
            get
            {
                EnsureContainersCreated();

                var element = configuration.Containers.Default;
                if(element == null)
                    return null;

                return containers[element.Name];
            }
        }
    }
}
