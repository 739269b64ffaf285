/*
 * Drives the app through the phone host's text commands to check the phone directory and the
 * housing offer form. The directory tests open the list from the first tab and compare its view
 * model with the server's api/phonedirectory data. The offer tests start from the login page, fill
 * in the form, then read either the message shown on Submit or the server's api/offers list. Each
 * test gets its own phone from TestApp, so no screen state carries over between tests.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Phone;
using Xunit;

namespace Housing.Tests
{
    public class DirectoryAndOfferTests
    {
        /// <summary>
        /// Opens the directory from the home tab and fails unless the top page is bound to the
        /// directory view model. The view model is returned so tests can read the list itself and
        /// not only the rendered text.
        /// </summary>
        static PhoneDirectoryListViewModel OpenDirectory(PhoneHost phone)
        {
            phone.Run("tab 0");
            phone.Run("tap Phone directory");
            return Assert.IsType<PhoneDirectoryListViewModel>(TestApp.Top(phone).BindingContext);
        }

        [Fact]
        public void TheDirectoryListsTheServersEntries()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var vm = OpenDirectory(phone);

            Assert.False(vm.IsBusy);
            // The list must hold exactly as many items as the server returns, so nothing is
            // filtered out before a search is typed.
            Assert.Equal(JArray.Parse(TestApp.Get("api/phonedirectory")).Count, vm.PhoneList.Count);
            // Checks that one entry's fields reach the rendered page, not only the view model.
            Assert.Contains("Mona Fathy | Housing Manager | Housing | Lanrono Steel | Extension | 1001 | Mobile | +20 100 000 1001", phone.Run("show"));
        }

        [Fact]
        public void SearchNarrowsByCodeOrDepartmentAndShowsTheEmptyState()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");
            var vm = OpenDirectory(phone);

            // "200" matches the internal numbers 2001 and 2002, so search matches on the number as
            // well as on text fields.
            phone.Run("type Search 200");
            Assert.Equal(new[] { "2001", "2002" }, vm.PhoneList.Select(x => x.InternalPhone));
            // The typed text is lower case and has spaces around it, yet both Housing entries
            // match, so search is expected to trim and ignore case.
            phone.Run("type Search  housing ");
            Assert.Equal(new[] { "Housing", "Housing" }, vm.PhoneList.Select(x => x.Department));
            phone.Run("type Search zzz");
            Assert.Contains("No results", phone.Run("show"));
            // Clearing the search must bring back the full list, which is expected to hold nine
            // entries.
            phone.Run(() => vm.SearchText = "");
            Assert.Equal(9, vm.PhoneList.Count);
        }

        [Fact]
        public void AnOfferSentFromTheLoginPageReachesTheServer()
        {
            var phone = TestApp.Start();
            // The random six-character suffix keeps this run's offer apart from earlier ones, so
            // the Single lookup below finds exactly one.
            var owner = "Nadia " + Guid.NewGuid().ToString("N").Substring(0, 6);
            phone.Run("tap Offer housing to us");
            Assert.Contains("Villa - فيلا", phone.Run("tap 2"));
            phone.Run("type Owner " + owner);
            phone.Run("type Mobile 01001234567");
            phone.Run("type Email nadia@mail.example");
            phone.Run("type Address 5 Nile Street, Maadi");
            phone.Run("type Description two floors with a garden");

            // After Close the app must return to the login page, so an offer needs no sign-in.
            Assert.Contains("Thank you for your offer", phone.Run("tap Submit"));
            phone.Run("tap Close");

            Assert.IsType<LoginPage>(phone.Shown);
            // Single throws if the server holds no offer, or more than one, under this name.
            var offer = JArray.Parse(TestApp.Get("api/offers")).Single(o => (string)o["Name"] == owner);
            Assert.Equal("Villa - فيلا", (string)offer["OfferType"]);
            Assert.Equal("5 Nile Street, Maadi", (string)offer["Address"]);
            Assert.Equal("two floors with a garden", (string)offer["Description"]);
        }

        [Fact]
        public void AnOfferChecksConnectionNameMobileAndEmailInOrder()
        {
            var phone = TestApp.Start();
            phone.Run("tap Offer housing to us");
            phone.Run("tap 1");
            // Taps Submit, checks the alert text and closes the alert so the form can be edited
            // again.
            void Expect(string message)
            {
                Assert.Contains(message, phone.Run("tap Submit"));
                phone.Run("tap Close");
            }

            // Going offline before anything is filled in shows that the connection check runs
            // ahead of the empty-name check.
            phone.Run("offline");
            Expect("No internet connection!");
            phone.Run("online");
            Expect("enter your name");
            phone.Run("type Owner Nadia");
            // A seven-digit number is rejected. The eleven-digit number below passes, because the
            // next message is about the email.
            phone.Run("type Mobile 0100123");
            Expect("valid mobile number");
            phone.Run("type Mobile 01001234567");
            Expect("valid email");
            // An address with nothing after "@" still fails the email check.
            phone.Run("type Email nadia@");
            Expect("valid email");
            // After every failed check the form stays open on the offer details page.
            Assert.IsType<OfferDetailsPage>(phone.Shown);
        }
    }
}
