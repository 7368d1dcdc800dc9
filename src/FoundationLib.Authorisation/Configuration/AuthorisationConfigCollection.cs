/*
 * Typed collection for the entries of the services element. The configuration system creates each
 * entry through CreateNewElement and keys it by Name, while the indexers and the enumerator cast
 * stored items to AuthorisationConfigElement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;

namespace FoundationLib.Authorisation.Configuration
{
    public class AuthorisationConfigCollection : ConfigurationElementCollection, IEnumerable<AuthorisationConfigElement>
    {
        public new IEnumerator<AuthorisationConfigElement> GetEnumerator() 
        {
            for (var i = 0; i < this.Count; i++) 
            {
                yield return this[i];
            }
        }

        public AuthorisationConfigElement this[string name] {
            get {
                // Walks the entries in order through the enumerator above and returns the first
                // whose Name matches, or null when none does.
                return this.Where(x => x.Name == name).FirstOrDefault();
            }
        }

        public new AuthorisationConfigElement this[int index] {
            get {
                return BaseGet(index) as AuthorisationConfigElement;
            }
        }

        protected override ConfigurationElement CreateNewElement() {
            return new AuthorisationConfigElement();
        }

        protected override Object GetElementKey(ConfigurationElement element) {
            return ((AuthorisationConfigElement) element).Name;
        }
    }
}
