using System;
using System.Collections.Generic;

using FoundationLib.Common.DependencyInjection.Configuration;

namespace FoundationLib.Common.DependencyInjection
{
    /// <summary>
    /// Ioc Manager
    /// </summary>
    public static class IocManager
    {
        #region Private Members

        /// <summary>
        /// Loaded once and cached for the life of the process; later edits to the config file are
        /// not picked up.
        /// </summary>
        private static IocConfigSection configuration;
        private static Dictionary<string, IIocContainer> containers;
        private static readonly object syncRoot = new object();

        #endregion

        /// <summary>
        /// Default instantiation
        /// </summary>
        static IocManager()
        {
            IocManager.containers = new Dictionary<string, IIocContainer>();
        }

        /// <summary>
        /// Gets the container with the supplied name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static IIocContainer GetContainer(string name)
        {
            // Throws KeyNotFoundException when no container with this name was configured.
            IocManager.EnsureContainersCreated();

            return IocManager.containers[name];
        }

        /// <summary>
        /// Gets the default container
        /// </summary>
        public static IIocContainer DefaultContainer
        {
            get
            {
                IocManager.EnsureContainersCreated();

                // A null here means no entry is flagged as default, which callers receive as a
                // null container.
                IocConfigElement defaultConfig = IocManager.configuration.Containers.Default;

                if (defaultConfig != null)
                    return IocManager.containers[defaultConfig.Name];
                else
                    return null;
            }
        }

        #region Private Utility Operations

        private static void EnsureConfigurationLoaded()
        {
            if (IocManager.configuration != null)
                return;

            IocManager.configuration = IocConfigSection.FromConfiguration();

            if (IocManager.configuration == null)
                throw new InvalidOperationException("Failed to load IOC container configuration.");
        }

        private static void EnsureContainersCreated()
        {
            // One caller at a time, so concurrent first calls create the containers once.
            lock (IocManager.syncRoot)
            {
                IocManager.EnsureConfigurationLoaded();

                // if we already have created the containers, don't
                // run this method again
                if (IocManager.containers.Count > 0)
                    return;

                // Kept only once all of them were created, so a failure leaves none behind and the
                // next call tries them all again.
                Dictionary<string, IIocContainer> created = new Dictionary<string, IIocContainer>();
                foreach (IocConfigElement config in IocManager.configuration.Containers)
                {
                    // attempt to load the container implementation Type
                    Type implType = Type.GetType(config.Implementation, true, true);

                    // create an instance of the object
                    IIocContainer container = Activator.CreateInstance(implType) as IIocContainer;

                    if (container == null)
                        throw new InvalidCastException(String.Format("{0} does not implement the IIocContainer interface.", implType.Name));

                    // initialise the container
                    container.Initialise();

                    // add the container to the application's ioc manager
                    if (!created.ContainsKey(config.Name))
                        created.Add(config.Name, container);
                    else
                        created[config.Name] = container;
                }
                IocManager.containers = created;
            }
        }

        #endregion
    }
}
