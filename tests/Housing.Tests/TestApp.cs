using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using Phone;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Housing.Tests
{
    /// <summary>
    /// Starts the housing server once for all tests, and for each test a new app on the phone
    /// stand-in with its own settings folder; answers queued here are the user's next input lines.
    /// </summary>
    public static class TestApp
    {
        static readonly Lazy<string> server = new Lazy<string>(() =>
        {
            var app = HousingServer.HousingServerApp.Build(new[] { "--urls", "http://127.0.0.1:0" });
            app.StartAsync().GetAwaiter().GetResult();
            return app.Urls.First() + "/";
        });
        static readonly Queue<string> answers = new Queue<string>();
        static PhoneHost phone;

        public static string ServerUrl => server.Value;

        public static readonly HttpClient Web = new HttpClient();

        public static PhoneHost Start()
        {
            phone?.Stop();
            answers.Clear();
            phone = new PhoneHost();
            var data = Path.Combine(Path.GetTempPath(), "housing-tests", Guid.NewGuid().ToString("N"));
            phone.Start(ServerUrl, data, () => answers.Count > 0 ? answers.Dequeue() : "", TextWriter.Null);
            return phone;
        }

        public static void Answer(params string[] lines)
        {
            foreach (var line in lines)
                answers.Enqueue(line);
        }

        /// <summary>Starts the app and signs in with the account through the login page.</summary>
        public static PhoneHost SignedIn(string account)
        {
            var host = Start();
            Answer(account);
            host.Run("tap Log in");
            Assert.True(App.IsLogged, "signed in as " + account);
            return host;
        }

        /// <summary>The texts of the dialog on top of the popup stack.</summary>
        public static string Dialog() => string.Join(" ", ((SimpleDialogNoTitleInverse)PopupNavigation.Instance.PopupStack.Last())
            .LogicalChildren.OfType<Element>().SelectMany(Texts));

        static IEnumerable<string> Texts(Element element) =>
            (element is Label label ? new[] { label.Text } : new string[0])
            .Concat(((IElementController)element).LogicalChildren.SelectMany(Texts));

        /// <summary>The page on top of the detail page's navigation.</summary>
        public static Page Top(PhoneHost phone) => ((NavigationPage)((MasterDetailPage)phone.App.MainPage).Detail).CurrentPage;

        /// <summary>The text with a suffix of its own, to find what this test sent among what others sent.</summary>
        public static string Unique(string text) => text + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        public static string Get(string path) => Web.GetStringAsync(ServerUrl + path).GetAwaiter().GetResult();
    }
}
