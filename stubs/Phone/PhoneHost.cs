// Stand-in for the phone: starts the app on its main thread, shows its pages and takes key presses as commands.
using System;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Housing;
using Plugin.FilePicker;
using Plugin.LatestVersion;
using Plugin.Settings;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using UXDivers.Grial;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// The phone's platform part. Start it once, then give it commands (as typed on the console) with
    /// Run; each returns what the phone printed while the app worked until it was idle.
    /// </summary>
    public sealed class PhoneHost
    {
        const string Commands = "show, tap TEXT|N, type FIELD TEXT, pick FIELD ITEM, date FIELD yyyy-mm-dd, toggle FIELD, tab N, menu, back, offline, online, quit";
        /// <summary>
        /// No page is ever rendered: a web view's address is only fetched, with a 5-second timeout,
        /// to decide whether Navigated reports success or failure.
        /// </summary>
        static readonly HttpClient web = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        readonly object printGate = new object();
        readonly object runGate = new object();
        readonly ConditionalWeakTable<WebView, string> webViewsLoaded = new ConditionalWeakTable<WebView, string>();
        TextWriter output;
        Func<string> readLine;
        StringBuilder capture;
        MainThread main;
        Windows windows;
        volatile bool asking;
        int webLoads;
        int poolThreadsIdle;
        Page appeared;
        Page printed;

        public Application App { get; private set; }

        /// <summary>True once the app has quit (or the user typed quit).</summary>
        public bool Quit { get; private set; }

        /// <summary>The account signed in on the phone, null when signed out.</summary>
        public string Account => SignIn?.Account;

        SignIn SignIn { get; set; }

        /// <summary>
        /// Points the app at the server, keeps its settings in dataDir, creates and starts it. Questions the
        /// app asks (alerts, sign-in, file chooser, permissions) are printed to output and answered by readLine.
        /// </summary>
        public void Start(string serverUrl, string dataDir, Func<string> readLine, TextWriter output)
        {
            this.readLine = readLine;
            this.output = output ?? TextWriter.Null;
            if (!serverUrl.EndsWith("/"))
                serverUrl += "/";

            // Records how many pool threads are busy now, so WaitIdle counts only the threads the
            // app adds beyond this baseline.
            poolThreadsIdle = PoolThreadsBusy();
            main = new MainThread(e => Print("crash: " + e));
            Device.PlatformServices = new PlatformServices(main, url => Print("browser: " + url), QuitApp);
            Device.SetIdiom(TargetIdiom.Phone);
            Device.Info = new PhoneInfo();
            HttpCalls.Watch();

            // Before the app first uses HousingManger, which reads the address once.
            Constants.WebApiUrl = serverUrl.TrimEnd('/');
            Constants.GraphUrl = serverUrl;
            MicrosoftAuthService.authority = serverUrl + "signin";
            CrossLatestVersion.StoreUrl = serverUrl;
            Directory.CreateDirectory(dataDir);
            CrossSettings.DataFolder = dataDir;

            // A new start is a new install: online, no storage permission given, no popup open.
            Connectivity.Offline = false;
            Permissions.StorageRead.Answer = null;
            Browser.Open = url => Print("browser: " + url);
            PhoneDialer.Dial = number => Print("calling " + number);
            Permissions.Ask = question =>
            {
                var answer = Ask(question + " [Allow/Deny]");
                // A typed Allow, yes or y (as Screen.Same matches them) grants the permission; any
                // other line, including an empty one, denies it.
                return Task.FromResult(Screen.Same(answer, "allow") || Screen.Same(answer, "yes") || Screen.Same(answer, "y"));
            };
            CrossFilePicker.Ask = question => Task.FromResult(Ask(question));

            SignIn = new SignIn(Ask);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<ICultureServiceLocator, CultureServiceLocator>();
            DependencyService.Register<ILayoutDirectionServiceLocator, LayoutDirectionServiceLocator>();
            DependencyService.RegisterSingleton<IAuthenticator>(SignIn);
            DependencyService.RegisterSingleton<INativeCookieService>(SignIn);

            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, OnAlert);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, OnActionSheet);
            LoginPage.BackPressed = HomeTabPage.BackPressed = ProfilePage.BackPressed = AboutPage.BackPressed = QuitApp;

            main.Send(_ =>
            {
                PopupNavigation.Instance.PopAllAsync();
                windows = new Windows();
                App = new App();
                App.NavigationProxy.Inner = windows;
                App.SendStart();
            }, null);
            Settle();
        }

        /// <summary>Runs one command on the main thread, waits until the app is idle and returns what was printed.</summary>
        public string Run(string command) => Do(() => Execute(command.Trim()));

        /// <summary>Runs code on the main thread (as the app's own code runs), waits until the app is idle and returns what was printed.</summary>
        public string Run(Action action) => Do(() => { action(); return false; });

        /// <summary>The page on the screen: the top popup, else the top modal page, else the open menu, else the detail page.</summary>
        public Page Shown => PopupNavigation.Instance.PopupStack.LastOrDefault() ?? ShownPage();

        /// <summary>Stops listening to the app and ends its main thread.</summary>
        public void Stop()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            main.Stop();
        }

        string Do(Func<bool> work)
        {
            lock (runGate)
            {
                lock (printGate)
                    capture = new StringBuilder();
                var showScreen = false;
                poolThreadsIdle = PoolThreadsBusy();
                // The command is posted rather than sent, so this thread goes on to Settle and can
                // tell when the work, and any questions it asks, are done.
                main.Post(_ => showScreen = work(), null);
                Settle();
                main.Send(_ =>
                {
                    var now = Shown;
                    if (showScreen || now != printed)
                        PrintScreen(now);
                }, null);
                lock (printGate)
                {
                    var text = capture.ToString();
                    capture = null;
                    return text;
                }
            }
        }

        /// <summary>Acts on one command; true when the screen is to be printed.</summary>
        bool Execute(string command)
        {
            var space = command.IndexOf(' ');
            var verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            var screen = new Screen(Shown);
            switch (verb)
            {
                case "":
                    return false;
                case "show":
                    return true;
                case "tap":
                    var spot = screen.Tappable(rest);
                    if (spot?.Tap == null)
                        Print("nothing to tap: " + rest);
                    else
                        spot.Tap();
                    return false;
                case "type":
                    var (field, text) = SplitField(rest, screen.FieldNames("field"));
                    var input = Find<InputView>(screen, field, "field");
                    if (input == null)
                        Print("no field " + field);
                    else
                        input.Text = text;
                    return false;
                case "pick":
                    var (title, item) = SplitField(rest, screen.FieldNames("picker"));
                    var picker = Find<Picker>(screen, title, "picker");
                    var items = picker?.Items.ToList();
                    var index = items == null ? -1 : items.FindIndex(i => Screen.Same(i, item));
                    if (index < 0 && items != null && item.Length > 0)
                        index = items.FindIndex(i => i.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0);
                    if (index < 0)
                        Print(picker == null ? "no picker " + title : $"no {item} in {title}");
                    else
                        picker.SelectedIndex = index;
                    return false;
                case "date":
                    var last = rest.LastIndexOf(' ');
                    var datePicker = last < 0 ? null : Find<DatePicker>(screen, rest.Substring(0, last), "date");
                    if (datePicker == null)
                        Print("no date field in: " + rest);
                    else if (!DateTime.TryParseExact(rest.Substring(last + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        Print("dates are written yyyy-mm-dd");
                    else
                        datePicker.Date = date;
                    return false;
                case "toggle":
                    var toggle = screen.Field(rest, "switch");
                    if (toggle?.Element is Switch sw)
                        sw.IsToggled = !sw.IsToggled;
                    else if (toggle?.Tap != null)
                        toggle.Tap();
                    else if (Find<Switch>(screen, rest, "switch") is Switch named)
                        named.IsToggled = !named.IsToggled;
                    else
                        Print("no switch " + rest);
                    return false;
                case "tab":
                    var tabs = screen.Spots.FirstOrDefault(s => s.Kind == "tabs")?.Element as TabControl;
                    if (tabs == null || !int.TryParse(rest, out var tab) || tab < 0 || tab >= tabs.Tabs.Count)
                        Print(tabs == null ? "no tabs here" : "no tab " + rest);
                    else
                        tabs.SelectedIndex = tab;
                    return true;
                case "menu":
                    if (App.MainPage is MasterDetailPage menu && menu.Navigation.ModalStack.Count == 0)
                        menu.IsPresented = !menu.IsPresented;
                    else
                        Print("no menu here");
                    return false;
                case "back":
                    Back();
                    return false;
                case "offline":
                case "online":
                    Connectivity.Offline = verb == "offline";
                    Print(Connectivity.Offline ? "airplane mode on" : "airplane mode off");
                    return false;
                case "quit":
                    QuitApp();
                    return false;
                default:
                    Print("commands: " + Commands);
                    return false;
            }
        }

        /// <summary>An input by its placeholder, title, nearby label or x:Name.</summary>
        T Find<T>(Screen screen, string name, string kind) where T : Element =>
            screen.Field(name, kind)?.Element as T ?? Shown?.FindByName(name) as T;

        /// <summary>The hardware back key.</summary>
        void Back()
        {
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                if (!popup.SendBackButtonPressed())
                    PopupNavigation.Instance.RemovePageAsync(popup);
                return;
            }
            var modal = windows.ModalStack.LastOrDefault();
            if (modal != null)
            {
                // The modal is popped only if it did not handle back and is still on top, so a
                // page that closed itself is not popped twice.
                if (!modal.SendBackButtonPressed() && windows.ModalStack.LastOrDefault() == modal)
                    App.MainPage.Navigation.PopModalAsync();
                return;
            }
            if (App.MainPage is MasterDetailPage menu && menu.IsPresented)
            {
                menu.IsPresented = false;
                return;
            }
            if (App.MainPage == null || !App.MainPage.SendBackButtonPressed())
                QuitApp();
        }

        /// <summary>A field name (quoted, or the longest known name the text starts with, or the first word) and the rest.</summary>
        static (string, string) SplitField(string rest, System.Collections.Generic.IEnumerable<string> names)
        {
            if (rest.StartsWith("\"") && rest.IndexOf('"', 1) > 0)
            {
                var end = rest.IndexOf('"', 1);
                return (rest.Substring(1, end - 1), rest.Substring(end + 1).Trim());
            }
            var name = names.Where(n => rest.StartsWith(n, StringComparison.OrdinalIgnoreCase) && (rest.Length == n.Length || rest[n.Length] == ' '))
                .OrderByDescending(n => n.Length).FirstOrDefault();
            if (name != null)
                return (name, rest.Substring(name.Length).Trim());
            var space = rest.IndexOf(' ');
            return space < 0 ? (rest, "") : (rest.Substring(0, space), rest.Substring(space + 1).Trim());
        }

        void QuitApp()
        {
            if (!Quit)
                Print("(the app closed)");
            Quit = true;
        }

        void OnAlert(Page sender, AlertArguments alert)
        {
            var choices = alert.Accept == null ? $"[{alert.Cancel}]" : $"[{alert.Accept}/{alert.Cancel}]";
            var answer = Ask($"alert: {alert.Title} - {alert.Message} {choices}");
            // Unlike a real dialog, the answer is a typed line: it gives true only when it matches
            // the accept text, so an empty or unknown line cancels.
            alert.SetResult(alert.Accept != null && Screen.Same(answer, alert.Accept));
        }

        void OnActionSheet(Page sender, ActionSheetArguments sheet)
        {
            var buttons = (sheet.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null).ToList();
            if (sheet.Destruction != null)
                buttons.Add(sheet.Destruction);
            if (sheet.Cancel != null)
                buttons.Add(sheet.Cancel);
            var answer = Ask("sheet: " + sheet.Title + string.Concat(buttons.Select((b, i) => $"{Environment.NewLine}  {i + 1}. {b}")));
            // A number from 1 picks by position, else a matching title; anything else gives the
            // cancel button, which is null when the sheet has none.
            var chosen = int.TryParse(answer, out var n) && n >= 1 && n <= buttons.Count ? buttons[n - 1]
                : buttons.FirstOrDefault(b => Screen.Same(b, answer)) ?? sheet.Cancel;
            sheet.SetResult(chosen);
        }

        /// <summary>Prints the question and takes the next input line as the answer.</summary>
        string Ask(string question)
        {
            Print(question);
            asking = true;
            try
            {
                // With no reader, every question is answered with an empty line.
                return readLine?.Invoke() ?? "";
            }
            finally
            {
                asking = false;
            }
        }

        void Print(string line)
        {
            lock (printGate)
            {
                output.WriteLine(line);
                output.Flush();
                capture?.AppendLine(line);
            }
        }

        void PrintScreen(Page page)
        {
            printed = page;
            if (page == null)
            {
                Print("(nothing on the screen)");
                return;
            }
            var where = page is PopupPage ? " (popup)" : page == (App.MainPage as MasterDetailPage)?.Master ? " (menu)" : "";
            var title = string.IsNullOrWhiteSpace(page.Title) ? "" : " - " + page.Title;
            Print($"== {page.GetType().Name}{title}{where} ==");
            foreach (var line in new Screen(page).Lines)
                Print(line);
        }

        Page ShownPage()
        {
            if (windows == null || App == null)
                return null;
            if (windows.ModalStack.Count > 0)
                return Leaf(windows.ModalStack[windows.ModalStack.Count - 1]);
            if (App.MainPage is MasterDetailPage menu && menu.IsPresented)
                return Leaf(menu.Master);
            return Leaf(App.MainPage);
        }

        static Page Leaf(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case NavigationPage navigation when navigation.CurrentPage != null:
                        page = navigation.CurrentPage;
                        break;
                    case MasterDetailPage masterDetail:
                        page = masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail;
                        break;
                    case TabbedPage tabbed when tabbed.CurrentPage != null:
                        page = tabbed.CurrentPage;
                        break;
                    default:
                        return page;
                }
            }
        }

        /// <summary>Waits until the app is idle, tells pages they appear or disappear, and again until nothing changes.</summary>
        void Settle()
        {
            // Appearing handlers may start more work and change the shown page, so waiting and
            // updating repeat, up to ten rounds, until the shown page stays the same.
            for (var round = 0; round < 10; round++)
            {
                WaitIdle();
                var changed = false;
                main.Send(_ => changed = UpdateShown(), null);
                if (!changed)
                    return;
            }
        }

        /// <summary>
        /// Idle: no work queued on the main thread or the thread pool, no HTTP call running and no question open, for 200 ms;
        /// gives up after 15 s of being busy.
        /// </summary>
        void WaitIdle()
        {
            var busy = Stopwatch.StartNew();
            var quiet = Stopwatch.StartNew();
            while (busy.ElapsedMilliseconds < 15000)
            {
                // Restarting the busy clock while a question is open means that waiting for the
                // user's answer never counts toward the 15-second limit.
                if (asking)
                    busy.Restart();
                // Every check must stay clear for 200 ms in a row; a single busy sample restarts
                // the quiet clock.
                if (asking || main.Busy || HttpCalls.InFlight > 0 || Volatile.Read(ref webLoads) > 0 || PoolBusy())
                    quiet.Restart();
                else if (quiet.ElapsedMilliseconds >= 200)
                    return;
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// True while work waits for or runs on the thread pool (the app's calls continue there between
        /// main-thread steps), beyond the threads that were busy while the app was idle (such as the caller).
        /// </summary>
        bool PoolBusy() => ThreadPool.PendingWorkItemCount > 0 || PoolThreadsBusy() > poolThreadsIdle;

        static int PoolThreadsBusy()
        {
            ThreadPool.GetMaxThreads(out var max, out _);
            ThreadPool.GetAvailableThreads(out var available, out _);
            return max - available;
        }

        /// <summary>Renders the visible pages (so they run what waited for the screen) and raises Appearing on a newly shown page.</summary>
        bool UpdateShown()
        {
            if (App == null)
                return false;
            Enable(App.MainPage);
            foreach (var modal in windows.ModalStack)
                Enable(modal);
            foreach (var popup in PopupNavigation.Instance.PopupStack)
                Enable(popup);

            var page = ShownPage();
            var changed = page != appeared;
            // Appearing and Disappearing are raised here by the host for the one leaf page shown,
            // when it differs from the last one.
            if (changed)
            {
                appeared?.SendDisappearing();
                appeared = page;
                page?.SendAppearing();
            }
            if (Shown != null)
                foreach (var spot in new Screen(Shown).Spots.Where(s => s.Kind == "web"))
                    Load((WebView)spot.Element);
            return changed;
        }

        static void Enable(Page page)
        {
            for (; page != null; page = (page as NavigationPage)?.CurrentPage ?? (page as TabbedPage)?.CurrentPage)
            {
                page.IsPlatformEnabled = true;
                if (page is MasterDetailPage masterDetail)
                {
                    Enable(masterDetail.Master);
                    Enable(masterDetail.Detail);
                }
            }
        }

        /// <summary>The web view opens its address: Navigated tells the page whether it loaded.</summary>
        void Load(WebView view)
        {
            var source = (UrlWebViewSource)view.Source;
            // Each view fetches a given address once; a new URL on the same view fetches again.
            if (webViewsLoaded.TryGetValue(view, out var done) && done == source.Url)
                return;
            webViewsLoaded.AddOrUpdate(view, source.Url);
            var url = source.Url;
            Interlocked.Increment(ref webLoads);
            Task.Run(async () =>
            {
                var ok = false;
                try
                {
                    using (var response = await web.GetAsync(url))
                        ok = response.IsSuccessStatusCode;
                }
                catch (Exception)
                {
                }
                main.Post(_ =>
                {
                    Print($"web: {url} ({(ok ? "loaded" : "failed")})");
                    view.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url,
                        ok ? WebNavigationResult.Success : WebNavigationResult.Failure));
                }, null);
                // The count drops only after the Navigated step is queued, so WaitIdle sees the
                // main thread busy before webLoads reaches zero.
                Interlocked.Decrement(ref webLoads);
            });
        }
    }
}
