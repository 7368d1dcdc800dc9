/*
 * Collects the configured IOC container elements, keyed by Name, and exposes them as a typed
 * sequence so lookups by name, position or default flag can use LINQ.
 */
namespace FoundationLib.Elrinor.DependencyInjection.Configuration {
    using System.Configuration;
    using System.Linq;
    using System.Collections.Generic;
    using ContainerConfigElement = FoundationLib.Common.DependencyInjection.Configuration.IocConfigElement;


    public class ContainerConfigElementCollection : ConfigurationElementCollection, IEnumerable<ContainerConfigElement>
    {
        /// <summary>
        /// Returns the first element flagged IsDefault, or null when none is; any later elements
        /// flagged as default are ignored.
        /// </summary>
        public ContainerConfigElement Default
        {
            get
            {
                return this.Where(x => x.IsDefault).FirstOrDefault();
            }
        }

        public ContainerConfigElement this[string name]
        {
            get
            {
                return this.Where(x => x.Name == name).FirstOrDefault();
            }
        }

        public ContainerConfigElement this[int index]
        {
            get
            {
                return BaseGet(index) as ContainerConfigElement;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ContainerConfigElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ContainerConfigElement)element).Name;
        }

        /// <summary>
        /// Explicit implementation: the LINQ queries in Default and the name indexer enumerate
        /// through it, while a foreach over the collection's own type uses the base enumerator.
        /// </summary>
        IEnumerator<ContainerConfigElement> IEnumerable<ContainerConfigElement>.GetEnumerator()
        {
            for (int i = 0; i < Count; i++) {
                yield return this[i];
            }
        }
    }
}
