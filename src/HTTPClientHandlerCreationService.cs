using System.Net.Http;
using Xamarin.Forms;

[assembly: Dependency(typeof(Housing.HTTPClientHandlerCreationService))]
namespace Housing
{
    /// <summary>
    /// The handler Android's Graph calls go through: it checks the server certificate as usual.
    /// </summary>
    public class HTTPClientHandlerCreationService : IHTTPClientHandlerCreationService
    {
        public HttpClientHandler GetInsecureHandler()
        {
            return new HttpClientHandler();
        }
    }
}
