/*
 * Signs the user in and out through a platform authenticator, then fills app-wide state from
 * Microsoft Graph. OnSignInAsync drives the order: authenticate and store the token, load the
 * profile into App.Employee, then look up the manager's mail and check membership in one fixed
 * group. The three Graph calls share the client field, and each call builds a new HttpClient into
 * it before sending a bearer request. Results land in UserSettings and App.Employee. The manager
 * and group lookups catch their own failures, so only authentication or profile errors reach the
 * user as an alert.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Xamarin.Forms;
namespace Housing
{
    public class MicrosoftAuthService
    {
        HttpClient client;
        public static string author = "https://login.microsoftonline.com/common/oauth2/authorize";

        // The Client ID is used by the application to uniquely identify itself to the v2.0 authentication endpoint.
        public static string clientId = "YOUR_CLIENT_ID";



        public static string authority = "https://login.microsoftonline.com/YOUR_TENANT_ID";

        public static string returnUri = "https://housingmobileapp.example/.auth/login/done";

        /// <summary>
        /// Profile requests use the beta Graph path, while the manager and group lookups use v1.0;
        /// all three are built on Constants.GraphUrl.
        /// </summary>
        private static string GraphUrl => Constants.GraphUrl + "beta/me/";
        private static string ManagerGraphUrl => Constants.GraphUrl + "v1.0/me/manager";
        /// <summary>
        /// Lists the members of a single fixed group, which IsUserPushMember scans for the
        /// signed-in user's mail.
        /// </summary>
        private static string PushAdminUrl => Constants.GraphUrl + "v1.0/groups/YOUR_GROUP_ID/members";
        private const string graphResourceUri = "https://graph.microsoft.com/";

        public async Task OnSignInAsync()
        {


            // Clearing the employee first means a failed or cancelled sign-in leaves no user from
            // an earlier session.
            App.Employee = null;
            try
            {
                var authResult = await DependencyService.Get<IAuthenticator>().Authenticate(authority, MicrosoftAuthService.graphResourceUri, MicrosoftAuthService.clientId, MicrosoftAuthService.returnUri);
                // The token is stored even when it is null, so a failed authentication also
                // overwrites any earlier token.
                UserSettings.AccessToken = authResult?.AccessToken;

                if (!string.IsNullOrEmpty(authResult?.AccessToken))
                {
                    App.Employee = await RefreshUserDataAsync(authResult?.AccessToken);
                    if (App.Employee != null)
                    {
                        // Both lookups run only after App.Employee is set, because
                        // IsUserPushMember reads the employee's mail; calling it earlier would
                        // always yield false.
                        await GetUserManagerAsync(authResult?.AccessToken);
                        await IsUserPushMember(authResult?.AccessToken);
                    }

                }

            }
            catch (Exception ex)
            {

                // Shows the inner exception's message when there is one, since that usually
                // carries the real cause; otherwise the message of the exception itself.
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", (ex.InnerException ?? ex).Message, "Ok");

            }

        }


        public async Task OnSignOutAsync()
        {
            try
            {
                // Local state is cleared before the logout call, so it is gone even when Logout
                // throws; a throw there does skip the cookie clearing, and the exception is
                // dropped.
                App.Employee = null;
                UserSettings.ClearAllData();
                await DependencyService.Get<IAuthenticator>().Logout(authority, MicrosoftAuthService.graphResourceUri, MicrosoftAuthService.clientId, MicrosoftAuthService.returnUri);
                DependencyService.Get<INativeCookieService>().ClearCookies();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Returns the deserialized profile on a success status and null otherwise; network or
        /// parsing exceptions are not caught here and surface in OnSignInAsync's alert.
        /// </summary>
        async Task<User> RefreshUserDataAsync(string token)
        {
            //This function will get the user's profile
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
            {
                client = new HttpClient(Xamarin.Forms.DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
            }
            else
            {
                client = new HttpClient(new HttpClientHandler());
            }


            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, GraphUrl);
            request.Headers.Authorization = new AuthenticationHeaderValue("bearer", token);
            HttpResponseMessage response = await client.SendAsync(request);



            User user = null;

            if (response.IsSuccessStatusCode)
                user = JsonConvert.DeserializeObject<User>(await response.Content.ReadAsStringAsync());

            return user;

        }

        private async Task GetUserManagerAsync(string token)
        {
            try
            {
                //This function will get the user's manager
                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                {
                    client = new HttpClient(Xamarin.Forms.DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                }
                else
                {
                    client = new HttpClient(new HttpClientHandler());
                }

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, ManagerGraphUrl);
                request.Headers.Authorization = new AuthenticationHeaderValue("bearer", token);
                HttpResponseMessage response = await client.SendAsync(request);


                if (response.IsSuccessStatusCode)
                {
                    // If the body deserializes to null, ManagerMail becomes null rather than
                    // empty.
                    UserSettings.ManagerMail = JsonConvert.DeserializeObject<Manager>(await response.Content.ReadAsStringAsync())?.Mail;

                }
                else
                {
                    // Any failed status, such as a user with no manager, stores an empty string so
                    // old manager data never survives.
                    UserSettings.ManagerMail = string.Empty;
                }
            }
            catch (Exception)
            {

                UserSettings.ManagerMail = string.Empty;
            }

        }

        private async Task IsUserPushMember(string token)
        {

            try
            {
                //This function will check whether the user may send push notifications
                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                {
                    client = new HttpClient(Xamarin.Forms.DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                }
                else
                {
                    client = new HttpClient(new HttpClientHandler());
                }

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, PushAdminUrl);
                request.Headers.Authorization = new AuthenticationHeaderValue("bearer", token);
                HttpResponseMessage response = await client.SendAsync(request);



                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    var mail = App.Employee?.Mail;
                    UserSettings.IsPushNotifAllowed = (!string.IsNullOrEmpty(res) && !string.IsNullOrEmpty(mail) && JObject.Parse(res)["value"].Any(member => mail.Equals((string)member["mail"], StringComparison.OrdinalIgnoreCase)));
                }
                else
                {
                    UserSettings.IsPushNotifAllowed = false;
                }

            }
            catch (Exception)
            {

                UserSettings.IsPushNotifAllowed = false;
            }



        }
    }
}
