/*
 * Holds the configured logger elements keyed by Name and enumerates them as typed elements, which
 * LogManager filters with LINQ.
 */
namespace FoundationLib.Elrinor.Logging.Configuration {
    using System.Configuration;
    using System.Collections.Generic;
    using LoggerConfigElement = FoundationLib.Logging.Configuration.LoggerConfigElement;


    public class LoggerCollection : ConfigurationElementCollection, IEnumerable<LoggerConfigElement>
    {
        /// <summary>
        /// Hides the base non-generic enumerator so a foreach or LINQ query over this type yields
        /// LoggerConfigElement directly, in configured order.
        /// </summary>
        public new IEnumerator<LoggerConfigElement> GetEnumerator()
        {
            for (int i = 0; i < Count; i++) {
                yield return BaseGet(i) as LoggerConfigElement;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new LoggerConfigElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((LoggerConfigElement)element).Name;
        }
    }
}
