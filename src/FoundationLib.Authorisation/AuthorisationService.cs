/*
 * Base class for authorisation services. It stores the configuration entry that
 * AuthorisationManager assigns after construction, and subclasses implement Authorise by reading
 * it.
 */
using FoundationLib.Authorisation.Configuration;
using System;

namespace FoundationLib.Authorisation
{
    public abstract class AuthorisationService : IAuthorisationService
    {
        private AuthorisationConfigElement configuration;
        public abstract bool Authorise(String username, String password);
        public AuthorisationConfigElement Configuration
        {
            get { 
                return this.configuration;
            }
            set {
                this.configuration = value;
            }
        }
    }
}
