/*
 * Refit builds the HTTP client from these declarations. Each method's attribute gives its verb and
 * route relative to the client's base address, [Body] arguments are serialized as the request
 * body, and the CancellationToken lets callers cancel the request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Refit;

namespace Housing
{
    /// <summary>
    /// The housing web API, called through Refit by HousingManger.
    /// </summary>
    public interface IHousingService
    {
        /// <summary>
        /// postalCode and site don't appear in the route, so Refit sends them as query-string
        /// parameters.
        /// </summary>
        [Get("/api/employees/arabic")]
        Task<EmployeeData> GetArEmployeeData(string postalCode, string site, CancellationToken token);

        [Get("/api/housing/units")]
        Task<List<HousingRest>> GetHousingRests(CancellationToken token);

        [Get("/api/services/units")]
        Task<List<HousingRest>> GetServicesHousingRests(CancellationToken token);

        /// <summary>
        /// The response body comes back as a plain string; SubmitRequest checks the manager's
        /// result for "saved successfully".
        /// </summary>
        [Post("/api/housing/requests")]
        Task<string> CreateHousingRequest([Body] DataToPost request, CancellationToken token);

        [Get("/api/housing/requests")]
        Task<List<HousingRegistration>> GetHousingRequests(CancellationToken token);

        /// <summary>
        /// {requestId} and {type} are filled from the arguments of the same names.
        /// </summary>
        [Post("/api/housing/requests/{requestId}/{type}")]
        Task AcceptRejectHousingRequests(int requestId, string type, CancellationToken token);

        [Get("/api/services/requests")]
        Task<List<HousingService>> GetHousingServiceRequests(CancellationToken token);

        [Post("/api/services/requests")]
        Task<string> CreateServiceRequest([Body] ServiceToPost request, CancellationToken token);

        [Post("/api/services/requests/{requestId}/{type}")]
        Task AcceptRejectServiceRequests(int requestId, string type, CancellationToken token);

        [Post("/api/offers")]
        Task CreateOfferRequest([Body] OfferDetails offer, CancellationToken token);

        [Get("/api/phonedirectory")]
        Task<List<PhoneDirectory>> GetPhoneDirectoryList(CancellationToken token);

        [Post("/api/contactus")]
        Task<bool> SendContactUs([Body] ContactUs contact, CancellationToken token);
    }
}
