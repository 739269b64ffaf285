/*
 * Wraps a Refit client for the housing web API behind one shared instance reached through
 * DefaultManager. Each async method makes a new CancellationTokenSource that cancels after ten
 * seconds, awaits one service call with its token, and returns the result. Any exception,
 * including the cancellation raised by that timeout, is written to the console and turned into a
 * fallback: null for lists and employee data, false for the boolean calls, or a fixed two-language
 * apology for the two create calls. Callers therefore check for null, false or the apology text
 * instead of catching exceptions.
 */
using System;
using System.Collections.Generic;
using Refit;
using System.Threading.Tasks;
using Xamarin.Essentials;
using System.Threading;
using Newtonsoft.Json;

namespace Housing
{
    public class HousingManger
    {
        /// <summary>
        /// Built when the class is first used; with the constructor private, this is the only
        /// instance unless the private DefaultManager setter swaps it.
        /// </summary>
        static HousingManger defaultInstance = new HousingManger();
        /// <summary>
        /// Created once in the constructor and shared by every method here.
        /// </summary>
        IHousingService apiService;
        //constructors
        HousingManger()
        {
            // Refit fixes the base address from CurrentService at this point, so later changes to
            // Constants.WebApiUrl do not reach this client.
            apiService = RestService.For<IHousingService>(CurrentService);
        }

        //Properties
        public static HousingManger DefaultManager { get => defaultInstance; private set => defaultInstance = value; }
        public string CurrentService { get => Constants.WebApiUrl;}

        /// <summary>
        /// Looks up employee data by the current employee's postal code and the stored site; a null
        /// App.Employee sends a null code instead of throwing.
        /// </summary>
        public async Task<EmployeeData> GetArEmployeeDataAsync()
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                // The token cancels ten seconds after this point, and the resulting exception is
                // caught below, so a slow server yields null rather than an endless wait.
                CancellationToken token = cts.Token;

                // UserSettings.Site is an empty string, not null, when no site was ever stored.
                var result = await apiService.GetArEmployeeData(App.Employee?.PostalCode, UserSettings.Site, token);
                return result;
            }
            catch (Exception e)
            {
                // Only the message is kept; the exception type and stack trace are dropped, and
                // the caller sees just null.
                Console.WriteLine(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Returns the server's list, or null on any failure, so an empty list and an error stay
        /// distinguishable.
        /// </summary>
        public async Task<List<HousingRest>> GetMyHousingRestAsync()
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                var result = await apiService.GetHousingRests(token);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Same pattern as GetMyHousingRestAsync, against GetServicesHousingRests.
        /// </summary>
        public async Task<List<HousingRest>> GetBSRestAsync()
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                var result = await apiService.GetServicesHousingRests(token);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }


        /// <summary>
        /// Returns the server's text reply; on failure it returns the apology below instead, so
        /// success cannot be detected by a null check.
        /// </summary>
        public async Task<string> CreateHousingRequestAsync(DataToPost request)
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                JsonConvert.SerializeObject(request);
                var result = await apiService.CreateHousingRequest(request, token);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // English line, Environment.NewLine, then the Arabic line; returned for any exception,
            // the timeout included.
            return "Sorry, We couldn't submit your request now please try again later!"
                + System.Environment.NewLine +
                "لم نتمكن من تقديم طلبك الآن ، يرجى المحاولة مرة أخرى لاحقًا!";
        }

        /// <summary>
        /// Fetches housing registrations; null on any error or timeout.
        /// </summary>
        public async Task<List<HousingRegistration>> GetMyHousingRequestAsync()
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                var result = await apiService.GetHousingRequests(token);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns false when the call throws or times out.
        /// </summary>
        public async Task<bool> AcceptRejectHousingRequestAsync(int requestId, string type)
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                // Whatever the call yields is not read: finishing without an exception is the only
                // sign of success.
                await apiService.AcceptRejectHousingRequests(requestId, type, token);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return false;
        }
        /// <summary>
        /// Lists housing service requests; null on any error or timeout.
        /// </summary>
        public async Task<List<HousingService>> GetHousingServiceRequestsAsync()
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                var result = await apiService.GetHousingServiceRequests(token);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }

        /// <summary>
        /// Same contract as CreateHousingRequestAsync: server text on success, the fixed apology on
        /// any failure.
        /// </summary>
        public async Task<string> CreateServiceRequestAsync(ServiceToPost request)
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                JsonConvert.SerializeObject(request);
                // The request can carry file bytes, and the upload must still complete inside the
                // same ten-second window.
                var result = await apiService.CreateServiceRequest(request, token);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return "Sorry, We couldn't submit your request now please try again later!"
                + System.Environment.NewLine +
                "لم نتمكن من تقديم طلبك الآن ، يرجى المحاولة مرة أخرى لاحقًا!";
        }
        /// <summary>
        /// Returns false on errors and timeouts.
        /// </summary>
        public async Task<bool> AcceptRejectServiceRequestAsync(int requestId, string type)
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                // As with housing requests, completion without an exception is what counts as
                // success.
                await apiService.AcceptRejectServiceRequests(requestId, type, token);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return false;
        }
        /// <summary>
        /// Returns true only when the offer was sent.
        /// </summary>
        public async Task<bool> SubmitOfferAsync(OfferDetails offer)
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                // The server's reply is not examined; any completion without an exception counts
                // as sent.
                await apiService.CreateOfferRequest(offer, token);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return false;
        }
        /// <summary>
        /// Fetches the phone directory; null on any error or timeout.
        /// </summary>
        public async Task<List<PhoneDirectory>> GetPhoneListAsync()
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                var result = await apiService.GetPhoneDirectoryList(token);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }
        public async Task<bool> SendContactUsAsync(ContactUs contact)
        {
            try
            {
                var cts = new CancellationTokenSource();

                // Set Time Limit 10s
                cts.CancelAfter(TimeSpan.FromSeconds(10));
                CancellationToken token = cts.Token;

                // Unlike the other boolean methods, this passes on the server's own boolean, so
                // false means either a reported failure or a caught exception.
                var result = await apiService.SendContactUs(contact, token);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return false;
        }
    }
}
