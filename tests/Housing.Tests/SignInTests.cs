/*
 * Covers sign-in, sign-up and log-out as seen through UserSettings, the static App state and the
 * pages. Accounts are given at the login prompt as queued input. A successful sign-in fills the
 * settings and App.Employee from the server and closes the modal login page. A failed one leaves
 * both unset and keeps the login page. Choosing the site from the company name is tested directly
 * on the login view model. One test runs a second server that reports a newer version to reach the
 * update path.
 */
using System.IO;
using System.Linq;
using Plugin.LatestVersion;
using Xamarin.Forms;
using Xunit;

namespace Housing.Tests
{
    public class SignInTests
    {
        [Fact]
        public void SignInLoadsTheProfileAndOpensTheProfileTab()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");

            // The site comes from the employee's company name, and this account maps to EAMS.
            Assert.Equal("EAMS", UserSettings.Site);
            Assert.Equal("mona.fathy@lanrono.example", UserSettings.ManagerMail);
            Assert.False(UserSettings.IsPushNotifAllowed);
            Assert.Equal("أحمد سمير", App.Employee.ArName);
            var root = (MasterDetailPage)phone.App.MainPage;
            Assert.Empty(root.Navigation.ModalStack);
            var home = Assert.IsType<HomeTabPage>(((NavigationPage)root.Detail).CurrentPage);
            // After sign-in the home tab control opens on index 2.
            Assert.Equal(2, ((UXDivers.Grial.TabControl)home.FindByName("tabControl")).SelectedIndex);
            Assert.Equal("Ahmed Samir", ((Label)root.Master.FindByName("NameLbL")).Text);
            Assert.Equal("ahmed.samir@lanrono.example", ((Label)root.Master.FindByName("EamilLbL")).Text);
            // The menu picture must no longer be the default logo file. The as cast and ?. keep a
            // source that is not a file from throwing.
            Assert.NotEqual("logo.png", (((Image)root.Master.FindByName("profilePic")).Source as FileImageSource)?.File);

            var profile = phone.Run("show");
            Assert.Contains("Maintenance Engineer", profile);
            Assert.Contains("20001", profile);
            Assert.Contains("مهندس صيانة", profile);
        }

        [Fact]
        public void ThePushGroupFlagFollowsGroupMembership()
        {
            TestApp.SignedIn("mona.fathy@lanrono.example");
            // This account is in the push group, so the flag is set, and its site is HQ.
            Assert.True(UserSettings.IsPushNotifAllowed);
            Assert.Equal("HQ", UserSettings.Site);
            // The directory keeps this member's mail with capitals.
            TestApp.SignedIn("karim.adel@lanrono.example");
            // The flag is still set for this account, so membership is matched regardless of
            // letter case.
            Assert.True(UserSettings.IsPushNotifAllowed);
        }

        [Theory]
        [InlineData("nobody@lanrono.example", "can not communicate")]
        [InlineData("", "can not communicate")]
        [InlineData(null, "No internet connection!")]
        public void AFailedSignInShowsItsDialogAndStaysSignedOut(string account, string message)
        {
            var phone = TestApp.Start();
            // A null account means there is no network, so no prompt answers are queued. Otherwise
            // the account and then Ok are queued as the next two input lines.
            if (account == null)
                phone.Run("offline");
            else
                TestApp.Answer(account, "Ok");

            phone.Run("tap Log in");

            Assert.False(App.IsLogged);
            Assert.Null(App.Employee);
            Assert.Contains(message, TestApp.Dialog());
            // The login page stays as the only modal page.
            Assert.Single(phone.App.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void AnOutdatedAppAsksForTheUpdateAndCannotSignIn()
        {
            var data = Path.Combine(Path.GetTempPath(), "housing-newer-store.json");
            // Copies the server's data file with the version string raised from 1.0.0 to 9.0.0, so
            // the second server reports a newer version.
            File.WriteAllText(data, File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "data.json"))
                .Replace("\"1.0.0\"", "\"9.0.0\""));
            // Port 0 lets the OS pick a free port, and the chosen address is read back from Urls.
            var store = HousingServer.HousingServerApp.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", data });
            store.StartAsync().GetAwaiter().GetResult();
            var phone = TestApp.Start();
            try
            {
                CrossLatestVersion.StoreUrl = store.Urls.First() + "/";
                // Answering Update opens the store address, which appears in the output after
                // "browser: ".
                TestApp.Answer("Update");
                var shown = phone.Run("tap Log in");
                Assert.Contains("please make sure to update the app", shown);
                Assert.Contains("browser: " + store.Urls.First(), shown);
                Assert.False(App.IsLogged);

                // Pointing the store back at the main server lets the same app sign in, which
                // shows the block depends only on the reported version.
                CrossLatestVersion.StoreUrl = TestApp.ServerUrl;
                TestApp.Answer("mona.fathy@lanrono.example");
                phone.Run("tap Log in");
                Assert.True(App.IsLogged);
            }
            finally
            {
                // This runs even when an assert fails. The store URL is static, so without this it
                // would carry into later tests. The extra server is stopped as well.
                CrossLatestVersion.StoreUrl = TestApp.ServerUrl;
                store.StopAsync().GetAwaiter().GetResult();
            }
        }

        [Theory]
        [InlineData("Lanrono Steel", "HQ")]
        [InlineData("Alex Plant", "HQ")]
        [InlineData("Egyptian American Steel Rolling Co. (EAMS)", "EAMS")]
        [InlineData("EARM works", "EARM")]
        [InlineData("International Steel Rolling Company", "ISRM")]
        [InlineData("Egyptian Sponge Iron & Steel Co. (DRI)", "ESSALL")]
        [InlineData("Another company", "ESSALL")]
        [InlineData(null, "kept")]
        public void TheSiteComesFromTheCompanyName(string company, string site)
        {
            var phone = TestApp.Start();
            phone.Run(() =>
            {
                // Site is preset to a marker so the null-company row can show it is left
                // unchanged. In the rows, Lanrono Steel and Alex Plant give HQ, and the DRI
                // company and any unknown name give ESSALL.
                UserSettings.Site = "kept";
                App.Employee = new User { CompanyName = company };
                new LoginViewModel(phone.App.MainPage.Navigation).GetEmployeePlant();
            });
            Assert.Equal(site, UserSettings.Site);
        }

        [Fact]
        public void SignUpChecksEachFieldInOrderThenThanksAndReturns()
        {
            var phone = TestApp.Start();
            phone.Run("tap Sign up");
            var signUp = Assert.IsType<SignUpPage>(phone.Shown);
            var vm = (LoginViewModel)signUp.BindingContext;
            // Runs the sign-up command, checks the dialog text, then goes back to close the dialog
            // so the next field can be filled.
            void Expect(string message)
            {
                phone.Run(() => vm.SignUpCommand.Execute(null));
                Assert.Contains(message, TestApp.Dialog());
                phone.Run("back");
            }

            // Connectivity is checked before any field.
            phone.Run("offline");
            Expect("No internet connection!");
            phone.Run("online");
            Expect("first name");
            phone.Run("type First name Mai");
            Expect("mobile number");
            phone.Run("type Mobile number 01001234567");
            Expect("valid email");
            // An address with nothing after the @ is rejected like an empty one.
            phone.Run("type Email mai@");
            Expect("valid email");
            phone.Run("type Email mai@mail.example");
            Expect("valid password");
            phone.Run("type Password secret1");
            phone.Run("type Confirm password secret2");
            Expect("didn't match");
            phone.Run("type Confirm password secret1");

            // With every field valid, the tap thanks the user and returns to the login page on the
            // modal stack.
            phone.Run("tap Sign up");
            Assert.Contains("Thank you for sign up", TestApp.Dialog());
            Assert.IsType<LoginPage>(((NavigationPage)phone.App.MainPage.Navigation.ModalStack[0]).CurrentPage);
        }

        [Fact]
        public void LogOutClearsTheSettingsAndShowsTheLoginPage()
        {
            var phone = TestApp.SignedIn("ahmed.samir@lanrono.example");

            phone.Run("menu");
            phone.Run("tap Log out");

            Assert.False(App.IsLogged);
            Assert.Null(App.Employee);
            // Log-out sets the token and site to empty strings, not null, and clears the phone
            // account.
            Assert.Equal("", UserSettings.AccessToken);
            Assert.Equal("", UserSettings.Site);
            Assert.IsType<LoginPage>(phone.Shown);
            Assert.Null(phone.Account);
        }
    }
}
