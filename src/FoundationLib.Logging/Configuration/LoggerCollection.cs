using System.Collections;
using System.Collections.Generic;
using System.Configuration;

namespace FoundationLib.Logging.Configuration
{
    /// <summary>
    /// Represents a collection of logger configurations.
    /// </summary>
    public class LoggerCollection : ConfigurationElementCollection, IEnumerable<LoggerConfigElement>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerCollection" /> class.
        /// </summary>
        public LoggerCollection()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a strong typed enumerator of the <see cref="LoggerConfigElement"/> class.
        /// </summary>
        /// <returns></returns>
        public new IEnumerator<LoggerConfigElement> GetEnumerator()
        {
            // Yields elements in configuration order; the "as" cast yields null for any element
            // that is not a LoggerConfigElement, so callers filtering with lambdas must not assume
            // non-null entries.
            for (int i = 0; i < Count; i++)
                yield return BaseGet(i) as LoggerConfigElement;
        }

        /// <summary>
        /// Creates a new logger configuration element.
        /// </summary>
        /// <returns>New logger configuration element</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            // Every "add" entry under "loggers" is parsed into this type, so its attributes define
            // what a logger entry may contain.
            return new LoggerConfigElement();
        }

        /// <summary>
        /// Gets the name of the element key.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>name of the element key</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The name is the collection key, so two entries with the same name are treated as the
            // same element rather than as two loggers.
            return ((LoggerConfigElement)element).Name;
        }

        #endregion
    }
}
