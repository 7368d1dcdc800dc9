/*
 * Checks a username and password against an LDAP directory over SSL. It first binds with the
 * configured service account, then searches under the base DN for a Person entry whose configured
 * uid attribute equals the escaped username. It then binds again as that entry's DN with the given
 * password. Any exception, including a failed bind, is logged as a warning and reported as false.
 */
using FoundationLib.Logging;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.DirectoryServices.Protocols;

namespace FoundationLib.Authorisation
{
    public class LdapAuthorisationService : AuthorisationService
    {
        public override bool Authorise(String username, String password)
        {
            try
            {
                // An empty password is refused up front, because LDAP servers commonly treat a DN
                // with an empty password as an unauthenticated bind, which succeeds.
                if (String.IsNullOrEmpty(password))
                {
                    return false;
                }

                var identifier = new LdapDirectoryIdentifier(Configuration.Server, Configuration.Port);
                using (LdapConnection connection = new LdapConnection(identifier))
                {
                    connection.AuthType = AuthType.Basic;
                    // Basic binds send passwords as they are, so they only go over LDAPS.
                    connection.SessionOptions.SecureSocketLayer = true;
                    connection.Bind(new NetworkCredential(Configuration.BindUserDn, Configuration.BindUserPassword));

                    var filter = String.Format("(&(objectClass=Person)({0}={1}))", Configuration.UidAttribute, EscapeFilterValue(username));
                    SearchRequest sRequest = new SearchRequest(this.Configuration.BaseDn, filter, SearchScope.Subtree);
                    SearchResponse sResponse = (SearchResponse) connection.SendRequest(sRequest);
                    if (sResponse.Entries.Count == 0)
                    {
                        return false;
                    }

                    // If several entries match, only the first is tried.
                    SearchResultEntry entry = sResponse.Entries[0];
                    string userDn = entry.DistinguishedName;

                    // Bind throws on wrong credentials, so reaching the return below means the
                    // directory accepted the password.
                    connection.Bind(new NetworkCredential(userDn, password));
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManager.TechnicalLogger.Warn(ex);
                return false;
            }
        }

        /// <summary>
        /// Replaces the LDAP filter special characters with a backslash and two hex digits so the
        /// username cannot change the filter's structure; for example a*(b becomes a\2a\28b. A null
        /// username becomes an empty value.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return String.Empty;
            }

            var builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        builder.Append("\\5c");
                        break;
                    case '*':
                        builder.Append("\\2a");
                        break;
                    case '(':
                        builder.Append("\\28");
                        break;
                    case ')':
                        builder.Append("\\29");
                        break;
                    case '\0':
                        builder.Append("\\00");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }
    }
}
