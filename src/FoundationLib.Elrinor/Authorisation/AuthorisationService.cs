/*
 * Base for authorisation services: subclasses decide Authorise, while Configuration holds the
 * config element that AuthorisationManager assigns right after creating the instance.
 */
namespace FoundationLib.Elrinor.Authorisation {
    using Configuration;
    using AuthorisationConfigElement = FoundationLib.Authorisation.Configuration.AuthorisationConfigElement;


    public abstract class AuthorisationService : IAuthorisationService
    {
        private AuthorisationConfigElement configuration;

        public abstract bool Authorise(string username, string password);

        public AuthorisationConfigElement Configuration
        {
            get
            {
                return this.configuration;
            }
            set
            {
                this.configuration = value;
            }
        }
    }
}
