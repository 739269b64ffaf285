using System.Net.Http;

namespace Housing
{
    /// <summary>
    /// Gives the handler that Android's Graph calls go through.
    /// </summary>
    public interface IHTTPClientHandlerCreationService
    {
        HttpClientHandler GetInsecureHandler();
    }
}
