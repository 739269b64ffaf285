using System.Threading.Tasks;
using Microsoft.IdentityModel.Clients.ActiveDirectory;

namespace Housing
{
    /// <summary>
    /// The platform's Azure AD sign-in; a cancelled sign-in returns null.
    /// </summary>
    public interface IAuthenticator
    {
        Task<AuthenticationResult> Authenticate(string authority, string resource, string clientId, string returnUri);
        Task Logout(string authority, string resource, string clientId, string returnUri);
    }

    /// <summary>
    /// Clears the cookies the platform's sign-in page kept.
    /// </summary>
    public interface INativeCookieService
    {
        void ClearCookies();
    }
}
