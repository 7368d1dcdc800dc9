/*
 * Contract for authorisation services: each carries its configuration entry and checks a username
 * and password.
 */
using FoundationLib.Authorisation.Configuration;
using System;

namespace FoundationLib.Authorisation
{
    public interface IAuthorisationService
    {
        AuthorisationConfigElement Configuration { get; set; }
        Boolean Authorise(String username, String password);
    }
}
