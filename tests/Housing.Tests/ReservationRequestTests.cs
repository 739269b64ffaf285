/*
 * Drives the housing reservation flow end to end with scripted taps on a phone session, then
 * checks both the screens and the JSON the server stored. The helpers open the request list, fill
 * the new-request form and open a row by its one-based position. A test signs in as the requester,
 * then as the approver, then as the requester again. Each sign-in starts a new app, so view models
 * are read again from the top page after each switch. Every request carries a unique reason, which
 * lets a test find its own request among those other tests left on the shared server.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Phone;
using Xamarin.Forms;
using Xunit;

namespace Housing.Tests
{
    public class ReservationRequestTests
    {
        /// <summary>
        /// Switches to the first tab and opens the requests list. The result is the binding context
        /// of the page on top of the detail navigation after that tap, which is the list page's
        /// view model.
        /// </summary>
        static ReservationRequestViewModel OpenList(PhoneHost phone)
        {
            phone.Run("tab 0");
            phone.Run("tap Housing requests");
            return (ReservationRequestViewModel)TestApp.Top(phone).BindingContext;
        }

        /// <summary>Asks for a Sokhna unit from the 10th to the 20th of next January.</summary>
        static string AskForUnit(PhoneHost phone, string reason)
        {
            OpenList(phone);
            phone.Run("tap OnNewRequestCommand");
            phone.Run("pick Temporary 204");
            // Both dates fall in next year, so they lie in the future whenever the test runs. The
            // asserts below rebuild the same dates from DateTime.Today.
            phone.Run($"date From {DateTime.Today.Year + 1}-01-10");
            phone.Run($"date To {DateTime.Today.Year + 1}-01-20");
            phone.Run("type Reason " + reason);
            // Callers search the text returned by this last tap for the success or validation
            // message.
            return phone.Run("tap Request");
        }

        /// <summary>
        /// Single throws unless exactly one request has this reason. The row is tapped by its
        /// one-based position, so index 2 in the list becomes "tap 3".
        /// </summary>
        static string Open(PhoneHost phone, System.Collections.Generic.IList<HousingRegistration> list, string reason) =>
            phone.Run("tap " + (list.IndexOf(list.Single(r => r.Reason == reason)) + 1));

        [Fact]
        public void AnEmployeeAsksForAUnitForAPeriodAndSeesItInMyRequests()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var reason = TestApp.Unique("family visit");

            Assert.Contains("submitted successfully", AskForUnit(phone, reason));
            // Closing the success dialog goes back to the list, and its rendered text is kept for
            // the asserts below.
            var list = phone.Run("tap Close");

            Assert.Contains("*1 My requests", list);
            // Reads back what the server stored, matched on the unique reason, to prove the dates
            // and unit were sent and not only shown.
            var sent = JArray.Parse(TestApp.Get("api/housing/requests")).Single(r => (string)r["Reason"] == reason);
            Assert.Equal(new DateTime(DateTime.Today.Year + 1, 1, 10), (DateTime)sent["StartDate"]);
            Assert.Equal(new DateTime(DateTime.Today.Year + 1, 1, 20), (DateTime)sent["EndDate"]);
            Assert.Equal("204 - B2 - Sokhna Compound - مجمع السخنة", (string)sent["UnitName"]);
            // The request waits for the manager account, which the later tests use as the
            // approver.
            Assert.Equal("mona.fathy@lanrono.example", (string)sent["WaitingFor"]);
            Assert.Contains("Pending | mona.fathy@lanrono.example | 204 - B2", list);
        }

        [Fact]
        public void TheManagerDeclinesAndTheEmployeeSeesWhy()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var reason = TestApp.Unique("training course");
            AskForUnit(phone, reason);
            phone.Run("tap Close");
            // After Close the list page is on top again, and the requester's own pending request
            // shows whom it waits for.
            Assert.Contains("Waiting for", Open(phone, ((ReservationRequestViewModel)TestApp.Top(phone).BindingContext).MyRequestList, reason));

            // Signing in again starts a new app, so the requester's pages are gone. The approver's
            // list opens on the waiting tab, index 0.
            phone = TestApp.SignedIn("mona.fathy@lanrono.example");
            var vm = OpenList(phone);
            Assert.Equal(0, vm.TabIndex);
            Open(phone, vm.WaitingRequestList, reason);
            Assert.IsType<ApproveReservationRequestPage>(TestApp.Top(phone));
            phone.Run("tap Decline");
            Assert.IsType<ReservationRequestsPage>(TestApp.Top(phone));

            phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var shown = Open(phone, OpenList(phone).MyRequestList, reason);
            Assert.IsType<MyReservationRequestPage>(TestApp.Top(phone));
            Assert.Contains("Declined by Mona Fathy", shown);
            // The start date is shown day first, so 10 January of next year appears as 10/01/
            // followed by the year.
            Assert.Contains("10/01/" + (DateTime.Today.Year + 1), shown);
        }

        [Fact]
        public void TheManagerAcceptsAWaitingRequest()
        {
            var phone = TestApp.SignedIn("hana.mostafa@lanrono.example");
            var reason = TestApp.Unique("site audit");
            AskForUnit(phone, reason);

            phone = TestApp.SignedIn("mona.fathy@lanrono.example");
            Open(phone, OpenList(phone).WaitingRequestList, reason);
            phone.Run("tap Accept");

            // No page is checked after Accept. The status is read back from the server instead.
            Assert.Equal("Accepted", (string)JArray.Parse(TestApp.Get("api/housing/requests")).Single(r => (string)r["Reason"] == reason)["Status"]);
        }

        [Fact]
        public void ADecisionTheServerRefusesKeepsThePageAndSaysSo()
        {
            var phone = TestApp.SignedIn("mona.fathy@lanrono.example");
            OpenList(phone);
            // Pushes an approval page for a request with ID -1 directly, without going through the
            // list. The decline then fails, and the page must still be on top after the error
            // dialog closes.
            phone.Run(() => TestApp.Top(phone).Navigation.PushAsync(new ApproveReservationRequestPage(new HousingRegistration { ID = -1, Status = "Pending" })));

            Assert.Contains("couldn't submit", phone.Run("tap Decline"));
            phone.Run("tap Close");
            Assert.IsType<ApproveReservationRequestPage>(TestApp.Top(phone));
        }

        [Fact]
        public void SubmitChecksHrCodeUnitAndReasonInOrder()
        {
            var phone = TestApp.SignedIn("omar.hassan@lanrono.example");
            OpenList(phone);
            phone.Run("tap OnNewRequestCommand");
            // The HR code is the signed-in employee's PostalCode. It is blanked in place and
            // restored before the next tap, so each check is shown to fire before the next one: HR
            // code, then unit, then reason.
            var postalCode = App.Employee.PostalCode;
            App.Employee.PostalCode = "";
            Assert.Contains("you haven't HR code", phone.Run("tap Request"));
            phone.Run("tap Close");
            App.Employee.PostalCode = postalCode;
            Assert.Contains("select temporary rest", phone.Run("tap Request"));
            phone.Run("tap Close");
            phone.Run("pick Temporary Sadat");
            // A reason made only of spaces still counts as missing.
            phone.Run("type Reason   ");
            Assert.Contains("enter the reason", phone.Run("tap Request"));
            phone.Run("tap Close");
            // After every failed check the form stays open.
            Assert.IsType<NewReservationRequestPage>(TestApp.Top(phone));
        }

        [Theory]
        [InlineData("Pending", "mona.fathy@lanrono.example", "", true, false)]
        [InlineData("Pending", "", "", false, false)]
        [InlineData("Declined", "", "Declined by Mona Fathy", false, true)]
        public void TheRequesterSeesWhomItWaitsForOrWhyItWasDeclined(string status, string waitingFor, string reason, bool isWaitingFor, bool isRejection)
        {
            var request = new HousingRegistration { Status = status, WaitingFor = waitingFor, RejectionReason = reason };
            // Builds the view model directly, with null navigation and in view-only mode, so no
            // page or server is involved. In these rows the waiting-for flag is set only for a
            // pending request with an approver, and the rejection flag only for a declined request
            // with a reason.
            var vm = new NewReservationRequestViewModel(null, request, isOnlyViewable: true);
            Assert.Equal(isWaitingFor, vm.IsWaitingFor);
            Assert.Equal(isRejection, vm.IsRejectionReson);
        }
    }
}
