/*
 * Declares a credential check that takes a username and password and returns a bool, next to a
 * settable authorisation configuration element.
 */
using FoundationLib.Elrinor.Authorisation.Configuration;
using AuthorisationConfigElement = FoundationLib.Authorisation.Configuration.AuthorisationConfigElement;

namespace FoundationLib.Elrinor.Authorisation
{
    public interface IAuthorisationService
    {
        AuthorisationConfigElement Configuration { get; set; }

        bool Authorise(string username, string password);
    }
}
