// Stand-in for the phone's Azure AD sign-in: asks for the work account and gets its token from the sign-in service.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Housing;
using Microsoft.IdentityModel.Clients.ActiveDirectory;

namespace Phone
{
    sealed class SignIn : IAuthenticator, INativeCookieService
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Func<string, string> ask;

        public SignIn(Func<string, string> ask) => this.ask = ask;

        /// <summary>The signed-in account, null after Logout.</summary>
        public string Account { get; private set; }

        /// <summary>The last account typed on the sign-in page, kept like its cookies.</summary>
        public string Remembered { get; private set; }

        public async Task<AuthenticationResult> Authenticate(string authority, string resource, string clientId, string returnUri)
        {
            var answer = ask("Sign in with your work account:")?.Trim();
            if (string.IsNullOrEmpty(answer))
                return null;
            Remembered = answer;

            var form = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("account", answer) });
            using (var response = await http.PostAsync(authority.TrimEnd('/') + "/token", form))
            {
                var body = await response.Content.ReadAsStringAsync();
                JsonElement json = default;
                try { json = JsonDocument.Parse(body).RootElement; }
                catch (JsonException) { }
                if (!response.IsSuccessStatusCode)
                {
                    var error = json.ValueKind == JsonValueKind.Object && json.TryGetProperty("error", out var e) ? e.GetString() : response.ReasonPhrase;
                    // Every failure is raised with the error code invalid_grant, and the service's
                    // error text becomes the message. ADAL itself takes the error code from the
                    // service's reply.
                    throw new AdalServiceException("invalid_grant", error) { StatusCode = (int)response.StatusCode };
                }
                var token = json.GetProperty("access_token").GetString();
                var expiresOn = DateTimeOffset.UtcNow.AddSeconds(json.TryGetProperty("expires_in", out var exp) ? exp.GetInt32() : 3600);
                Account = json.TryGetProperty("account", out var acc) ? acc.GetString() : answer;
                return Result(token, expiresOn, Account);
            }
        }

        public Task Logout(string authority, string resource, string clientId, string returnUri)
        {
            Account = null;
            return Task.CompletedTask;
        }

        public void ClearCookies() => Remembered = null;

        /// <summary>
        /// ADAL's AuthenticationResult has no public constructor (only the library creates it), so it is
        /// built through its non-public one, from the library's internal token result.
        /// </summary>
        static AuthenticationResult Result(string token, DateTimeOffset expiresOn, string account)
        {
            const BindingFlags nonPublic = BindingFlags.NonPublic | BindingFlags.Instance;
            var adalResultType = typeof(AuthenticationResult).Assembly.GetType("Microsoft.Identity.Core.Cache.AdalResult", true);
            var adalResult = Activator.CreateInstance(adalResultType, nonPublic, null, new object[] { "Bearer", token, expiresOn }, null);
            // The result carries only the bearer token, its expiry and the account as
            // DisplayableId. A result from ADAL also fills fields such as IdToken and TenantId
            // from the service's reply.
            var result = (AuthenticationResult)Activator.CreateInstance(typeof(AuthenticationResult), nonPublic, null, new[] { adalResult }, null);
            var user = new UserInfo();
            typeof(UserInfo).GetProperty(nameof(UserInfo.DisplayableId)).SetValue(user, account);
            typeof(AuthenticationResult).GetProperty(nameof(AuthenticationResult.UserInfo)).SetValue(result, user);
            return result;
        }
    }
}
