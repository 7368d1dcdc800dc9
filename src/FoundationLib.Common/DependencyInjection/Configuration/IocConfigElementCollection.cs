using System.Configuration;
using System.Linq;
using System.Collections.Generic;

namespace FoundationLib.Common.DependencyInjection.Configuration
{
    /// <summary>
    /// Each entry is keyed by its Name, so two "add" entries with the same name are treated as one
    /// key by the configuration system.
    /// </summary>
    public class IocConfigElementCollection : ConfigurationElementCollection, IEnumerable<IocConfigElement>
    {
        #region ConfigurationElementCollection

        protected override ConfigurationElement CreateNewElement()
        {
            return new IocConfigElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((IocConfigElement)element).Name;
        }

        #endregion

        /// <summary>
        /// Enumerates by position so LINQ can be used over typed elements; the non-generic
        /// enumerator still comes from the base collection.
        /// </summary>
        IEnumerator<IocConfigElement> IEnumerable<IocConfigElement>.GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        /// <summary>
        /// Gets the default container config
        /// </summary>
        public IocConfigElement Default
        {
            // Returns the first element flagged IsDefault, or null when none is flagged; any later
            // defaults are ignored.
            get { return this.Where(x => x.IsDefault).FirstOrDefault(); }
        }

        /// <summary>
        /// Gets a config using the name property
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public new IocConfigElement this[string name]
        {
            // Name comparison is ordinal and case-sensitive; returns null rather than throwing
            // when no element matches.
            get { return this.Where(x => x.Name == name).FirstOrDefault(); }
        }

        /// <summary>
        /// Gets a config at the specified index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public new IocConfigElement this[int index]
        {
            get { return BaseGet(index) as IocConfigElement; }
        }
    }
}
