/*
 * Holds the configured authorisation service elements, keyed by Name, and exposes them as a typed
 * sequence so an element can be found by name or position with LINQ.
 */
namespace FoundationLib.Elrinor.Authorisation.Configuration {
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using AuthorisationConfigElement = FoundationLib.Authorisation.Configuration.AuthorisationConfigElement;

    public class AuthorisationConfigCollection : ConfigurationElementCollection, IEnumerable<AuthorisationConfigElement>
    {
        /// <summary>
        /// Scans elements in order and returns the first whose Name matches exactly, case included,
        /// or null when none does.
        /// </summary>
        public AuthorisationConfigElement this[string name]
        {
            get
            {
                return this.Where(
                    x => x.Name == name
                    ).FirstOrDefault();
            }
        }

        public AuthorisationConfigElement this[int index]
        {
            get
            {
                return this.BaseGet(index) as AuthorisationConfigElement;
            }
        }

        /// <summary>
        /// Hides the non-generic base enumerator so LINQ, as in the name indexer, sees typed
        /// elements in their configured order.
        /// </summary>
        public new IEnumerator<AuthorisationConfigElement> GetEnumerator()
        {
            for (int i = 0; i < Count; i++) {
                yield return this[i];
            }
        }


        protected override ConfigurationElement CreateNewElement()
        {
            return new AuthorisationConfigElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((AuthorisationConfigElement)element).Name;
        }
    }
}
