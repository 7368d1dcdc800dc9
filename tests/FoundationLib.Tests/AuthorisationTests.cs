/*
 * Checks the authorisation service configured as "directory" against a directory that holds known
 * users. It also checks a second service whose bind user the directory refuses. Each test resolves
 * its service afresh by name.
 */
using FoundationLib.Authorisation;
using Xunit;

namespace FoundationLib.Tests
{
    public class AuthorisationTests
    {
        [Fact]
        public void ServiceForGivesTheConfiguredLdapService()
        {
            IAuthorisationService service = AuthorisationManager.ServiceFor("directory");

            Assert.IsType<LdapAuthorisationService>(service);
            Assert.Equal("directory", service.Configuration.Name);
            Assert.Equal("ou=people,dc=example,dc=org", service.Configuration.BaseDn);
            // ServiceFor builds a new service on each call rather than returning a cached one.
            Assert.NotSame(service, AuthorisationManager.ServiceFor("directory"));
        }

        [Fact]
        public void LdapServiceAuthorisesAgainstTheDirectory()
        {
            IAuthorisationService service = AuthorisationManager.ServiceFor("directory");

            Assert.True(service.Authorise("alice", "wonderland"));
            Assert.True(service.Authorise("bob", "canwefixit"));
            Assert.False(service.Authorise("alice", "canwefixit"));
            Assert.False(service.Authorise("carol", "wonderland"));
            Assert.False(service.Authorise("alice", ""));
            // An empty or null password must be refused, not treated as a match.
            Assert.False(service.Authorise("alice", null));
        }

        [Fact]
        public void FilterCharactersInAUserNameMatchNoOneElse()
        {
            IAuthorisationService service = AuthorisationManager.ServiceFor("directory");

            // Each name carries LDAP filter syntax, such as a wildcard, a closing parenthesis or a
            // backslash escape. That syntax must be matched literally, so these names find no
            // user.
            Assert.False(service.Authorise("*", "wonderland"));
            Assert.False(service.Authorise("a*", "wonderland"));
            Assert.False(service.Authorise("alice)(uid=*", "wonderland"));
            Assert.False(service.Authorise("\\61lice", "wonderland"));
        }

        [Fact]
        public void ARefusedBindUserAuthorisesNoOne()
        {
            Assert.False(AuthorisationManager.ServiceFor("badBindUser").Authorise("alice", "wonderland"));
        }
    }
}
