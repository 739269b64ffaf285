/*
 * Exercises the service request flow. An employee files a request with an attached file, the
 * manager account accepts or declines it, and the requester sees the outcome. FileRequest writes a
 * temp file and queues the permission answer and the file path before tapping attach, so the
 * attach step reads them as user input. Other tests cover a decision the server refuses, the order
 * of form checks, failed attaching, and which tab the list opens on. A unique description picks
 * each test's own request out of the shared server data.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Phone;
using Xamarin.Forms;
using Xunit;

namespace Housing.Tests
{
    public class ServiceRequestTests
    {
        /// <summary>Files a plumbing request with an attached file through the new request page.</summary>
        static string FileRequest(PhoneHost phone, string description)
        {
            // The file holds the description itself, so a later test can download the attachment
            // and compare it with the description. Each call rewrites the same temp path.
            var file = Path.Combine(Path.GetTempPath(), "leak.txt");
            File.WriteAllText(file, description);
            phone.Run("tab 0");
            phone.Run("tap Service requests");
            phone.Run("tap OnNewRequestCommand");
            phone.Run("pick Temporary Sokhna");
            phone.Run("pick Service Plumbing");
            phone.Run("type Describe " + description);
            // Queues two input lines for the attach step: first the answer to the storage
            // permission prompt, then the path of the file to pick. They must be queued before the
            // tap that reads them.
            TestApp.Answer("Allow", file);
            phone.Run("tap OnAttachCommand");
            return phone.Run("tap Send");
        }

        [Fact]
        public void AnEmployeeFilesARequestWithAnAttachmentAndSeesItInMyRequests()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var description = TestApp.Unique("leaking pipe");

            Assert.Contains("submitted successfully", FileRequest(phone, description));
            var list = phone.Run("tap Close");

            Assert.Contains("*1 My requests", list);
            // The rendered row shows the pending status, the manager account it waits for and the
            // unit.
            Assert.Contains("Pending | mona.fathy@lanrono.example | 101 - B1", list);
            var vm = (ServiceRequestViewModel)TestApp.Top(phone).BindingContext;
            var mine = vm.MyRequestList.Single(r => r.Note == description);
            Assert.Equal("leak.txt", mine.FileName);
            Assert.Equal("سباكة - Plumbing", mine.ServiceType);
            // Employee holds the requester's HR code, not a name.
            Assert.Equal("20001", mine.Employee);
        }

        [Fact]
        public void TheManagerAcceptsAWaitingRequestAndOpensItsAttachment()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var description = TestApp.Unique("broken door");
            FileRequest(phone, description);
            phone = TestApp.SignedIn("mona.fathy@lanrono.example");
            phone.Run("tab 0");
            phone.Run("tap Service requests");
            var vm = (ServiceRequestViewModel)TestApp.Top(phone).BindingContext;
            Assert.Equal(0, vm.TabIndex);
            // This is the position in the waiting list. The row tap is one-based, so index 0
            // becomes "tap 1".
            var index = vm.WaitingRequestList.IndexOf(vm.WaitingRequestList.Single(r => r.Note == description));

            phone.Run("tap " + (index + 1));
            Assert.IsType<ApproveServiceRequestPage>(TestApp.Top(phone));
            var attachment = phone.Run("tap View attachment");
            // The attachment tap prints the URL it opens after "browser: ". The 9 skips those nine
            // characters, and the file is then fetched over HTTP to prove the upload kept its
            // content.
            var url = attachment.Substring(attachment.IndexOf("browser: ") + 9).Trim();
            Assert.Equal(description, TestApp.Web.GetStringAsync(url).GetAwaiter().GetResult());
            phone.Run("tap Accept");

            Assert.IsType<ServiceRequestsPage>(TestApp.Top(phone));
            // The view model checked here is the one read before the tap, so the accepted request
            // must be removed from its waiting list in place, not only on the server.
            Assert.DoesNotContain(vm.WaitingRequestList, r => r.Note == description);
            Assert.Equal("Accepted", (string)JArray.Parse(TestApp.Get("api/services/requests")).Single(r => (string)r["Note"] == description)["Status"]);
        }

        [Fact]
        public void ADecisionTheServerRefusesKeepsThePageAndSaysSo()
        {
            var phone = TestApp.SignedIn("mona.fathy@lanrono.example");
            phone.Run("tab 0");
            phone.Run("tap Service requests");
            // Pushes an approval page for ID -1 directly. After the error dialog closes, the page
            // must still be there and IsBusy must be back to false.
            phone.Run(() => TestApp.Top(phone).Navigation.PushAsync(new ApproveServiceRequestPage(new HousingService { ID = -1, Status = "Pending" })));

            Assert.Contains("couldn't submit", phone.Run("tap Accept"));
            phone.Run("tap Close");
            Assert.IsType<ApproveServiceRequestPage>(TestApp.Top(phone));
            Assert.False(((NewServiceRequestViewModel)TestApp.Top(phone).BindingContext).IsBusy);
        }

        [Fact]
        public void TheEmployeeSeesTheDeclinedRequestWithItsReason()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var description = TestApp.Unique("no power");
            FileRequest(phone, description);
            phone = TestApp.SignedIn("mona.fathy@lanrono.example");
            phone.Run("tab 0");
            phone.Run("tap Service requests");
            var waiting = ((ServiceRequestViewModel)TestApp.Top(phone).BindingContext).WaitingRequestList;
            // The decline bypasses the page: a new view model on the root navigation runs its
            // reject command on the waiting request.
            phone.Run(() => new NewServiceRequestViewModel(phone.App.MainPage.Navigation, waiting.Single(r => r.Note == description))
                .OnRejectCommand.Execute(null));

            phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            phone.Run("tab 0");
            phone.Run("tap Service requests");
            var mine = ((ServiceRequestViewModel)TestApp.Top(phone).BindingContext).MyRequestList;
            var shown = phone.Run("tap " + (mine.IndexOf(mine.Single(r => r.Note == description)) + 1));

            Assert.IsType<MyServiceRequestPage>(TestApp.Top(phone));
            Assert.Contains("Declined by Mona Fathy", shown);
            // The declined request still links its attachment under the server's Files/ folder.
            Assert.Contains("browser: " + TestApp.ServerUrl + "Files/", phone.Run("tap View attachment"));
        }

        [Fact]
        public void SubmitChecksHrCodeUnitServiceAndDescriptionInOrder()
        {
            var phone = TestApp.SignedIn("omar.hassan@lanrono.example");
            phone.Run("tab 0");
            phone.Run("tap Service requests");
            phone.Run("tap OnNewRequestCommand");
            var postalCode = App.Employee.PostalCode;
            // Here PostalCode is set to null, while the reservation test uses an empty string, so
            // both count as having no HR code.
            App.Employee.PostalCode = null;
            Assert.Contains("you haven't HR code", phone.Run("tap Send"));
            phone.Run("tap Close");
            App.Employee.PostalCode = postalCode;
            Assert.Contains("select temporary rest", phone.Run("tap Send"));
            phone.Run("tap Close");
            phone.Run("pick Temporary Sadat");
            // This form has one check more than the reservation form: service type, between the
            // unit and the description.
            Assert.Contains("select service type", phone.Run("tap Send"));
            phone.Run("tap Close");
            phone.Run("pick Service Carpentry");
            // A description made only of spaces is rejected like an empty one.
            phone.Run("type Describe    ");
            Assert.Contains("describe your issue", phone.Run("tap Send"));
            phone.Run("tap Close");
            Assert.IsType<NewServiceRequestPage>(TestApp.Top(phone));
        }

        [Fact]
        public void AttachingNeedsTheStoragePermissionAndAChosenFile()
        {
            var phone = TestApp.SignedIn("omar.hassan@lanrono.example");
            phone.Run("tab 0");
            phone.Run("tap Service requests");
            phone.Run("tap OnNewRequestCommand");
            var vm = (NewServiceRequestViewModel)TestApp.Top(phone).BindingContext;

            // Denying the storage permission stops the attach before any file is asked for.
            TestApp.Answer("Deny");
            Assert.Contains("Need to access your phone storage!", phone.Run("tap OnAttachCommand"));
            phone.Run("tap Close");
            // Resets the stored storage permission answer before the second attempt.
            Xamarin.Essentials.Permissions.StorageRead.Answer = null;
            // Allowing access but answering the file prompt with an empty path makes the attach
            // fail and leaves Filename null.
            TestApp.Answer("Allow", "");
            Assert.Contains("couldn't attach your file", phone.Run("tap OnAttachCommand"));
            Assert.Null(vm.Filename);
        }

        [Fact]
        public void TheListOpensOnWaitingWhenSomethingWaitsOrNothingIsMine()
        {
            // This account has no requests of its own yet, so the list opens on the waiting tab,
            // index 0.
            var phone = TestApp.SignedIn("youssef.nabil@lanrono.example");
            phone.Run("tab 0");
            phone.Run("tap Service requests");
            var vm = (ServiceRequestViewModel)TestApp.Top(phone).BindingContext;
            Assert.Empty(vm.MyRequestList);
            Assert.Equal(0, vm.TabIndex);

            FileRequest(phone, TestApp.Unique("cracked tile"));
            phone.Run("tap Close");
            vm = (ServiceRequestViewModel)TestApp.Top(phone).BindingContext;
            Assert.Single(vm.MyRequestList);
            Assert.Empty(vm.WaitingRequestList);
            // Once the account has one request and nothing waits for it, the list opens on its own
            // requests tab, index 1.
            Assert.Equal(1, vm.TabIndex);
        }

        [Theory]
        [InlineData("Pending", "mona.fathy@lanrono.example", "", true, false)]
        [InlineData("Pending", "", "", false, false)]
        [InlineData("Declined", "", "Declined by Mona Fathy", false, true)]
        public void TheRequesterSeesWhomItWaitsForOrWhyItWasDeclined(string status, string waitingFor, string reason, bool isWaitingFor, bool isRejection)
        {
            var request = new HousingService { Status = status, WaitingFor = waitingFor, RejectionReason = reason, FilePath = "" };
            // With an empty FilePath, IsAttachment is false. The other two flags follow the same
            // rows as the reservation test.
            var vm = new NewServiceRequestViewModel(null, request, true);
            Assert.Equal(isWaitingFor, vm.IsWaitingFor);
            Assert.Equal(isRejection, vm.IsRejectionReson);
            Assert.False(vm.IsAttachment);
        }
    }
}
