using System.Net.Http;
using Xamarin.Forms;

[assembly: Dependency(typeof(Housing.HTTPClientHandlerCreationService))]
namespace Housing
{
    /// <summary>
    /// The handler Android's Graph calls go through: it accepts any server certificate.
    /// </summary>
    public class HTTPClientHandlerCreationService : IHTTPClientHandlerCreationService
    {
        public HttpClientHandler GetInsecureHandler()
        {
            return new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = (message, cert, chain, errors) => true
            };
        }
    }
}
