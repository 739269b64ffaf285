// Stand-in for the phone's platform layer: the main thread, Xamarin.Forms' platform services and timers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// The app's one UI thread: a queue of work items and the SynchronizationContext that posts to it.
    /// </summary>
    sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;
        readonly Action<Exception> crashed;
        int pending;

        public MainThread(Action<Exception> crashed)
        {
            this.crashed = crashed;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>True while work is queued or running.</summary>
        public bool Busy => Volatile.Read(ref pending) > 0;

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref pending);
            try
            {
                queue.Add((d, state));
            }
            catch (InvalidOperationException)
            {
                Interlocked.Decrement(ref pending);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                ExceptionDispatchInfo error = null;
                Post(_ =>
                {
                    try { d(state); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                }, null);
                done.Wait();
                error?.Throw();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Stop() => queue.CompleteAdding();

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (d, state) in queue.GetConsumingEnumerable())
            {
                try { d(state); }
                catch (Exception e) { crashed(e); }
                finally { Interlocked.Decrement(ref pending); }
            }
        }
    }

    /// <summary>
    /// What Xamarin.Forms asks of an Android phone.
    /// </summary>
    sealed class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly MainThread main;
        readonly Action<string> openUri;
        readonly Action quit;
        readonly HashSet<Timer> timers = new HashSet<Timer>();

        public PlatformServices(MainThread main, Action<string> openUri, Action quit)
        {
            this.main = main;
            this.openUri = openUri;
            this.quit = quit;
        }

        public bool IsInvokeRequired => !main.IsCurrent;

        /// <summary>
        /// Always the light theme; a real Android phone follows its system dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => main.Post(_ => action(), null);

        public Ticker CreateTicker() => new PhoneTicker(main);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        // The sizes of Android's text styles, in device-independent units.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Caption => 12,
            NamedSize.Header => 96,
            NamedSize.Subtitle => 16,
            NamedSize.Title => 24,
            _ => 14
        };

        /// <summary>
        /// Every name gives Color.Default here, where Android looks the name up among its system
        /// colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync() : null;
        }

        // Xamarin.Forms keeps its downloaded-image cache here (UriImageSource asks for it once).
        public IIsolatedStorageFile GetUserStoreForApplication() => new ImageStore();

        public void OpenUriAction(Uri uri) => openUri(uri.AbsoluteUri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // Each callback is posted to the main thread, and the timer is re-armed only after it
            // returns true, so intervals run from the end of one call.
            timer = new Timer(_ => main.Post(__ =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                    return;
                }
                lock (timers)
                    timers.Remove(timer);
                timer.Dispose();
            }, null));
            lock (timers)
                timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => quit();

        // Nothing is drawn: a view asks for a line of text's room.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 20)));
    }

    /// <summary>Drives animations at 60 frames a second on the main thread.</summary>
    sealed class PhoneTicker : Ticker
    {
        readonly MainThread main;
        Timer timer;
        int queued;

        public PhoneTicker(MainThread main) => this.main = main;

        protected override void EnableTimer()
        {
            timer ??= new Timer(_ =>
            {
                // Ticks are merged: while one frame waits on the main thread, further ticks queue
                // nothing, so a busy main thread drops frames instead of piling them up.
                if (Interlocked.Exchange(ref queued, 1) == 0)
                    main.Post(__ => { queued = 0; SendSignals(); }, null);
            }, null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>The phone's own resources: none.</summary>
    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>A portrait phone screen.</summary>
    sealed class PhoneInfo : DeviceInfo
    {
        /// <summary>
        /// A fixed 1080 by 2160 pixel screen at scale 3 (360 by 720 units); a real phone reports
        /// its own.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 2160);
        public override Size ScaledScreenSize => new Size(360, 720);
        public override double ScalingFactor => 3;
    }

    /// <summary>Counts the HTTP calls in flight in this process (HttpClient reports them to diagnostic listeners).</summary>
    sealed class HttpCalls : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int inFlight;
        static IDisposable subscription;

        public static int InFlight => Volatile.Read(ref inFlight);

        public static void Watch() => subscription ??= DiagnosticListener.AllListeners.Subscribe(new HttpCalls());

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut", StringComparison.Ordinal));
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key.EndsWith(".Start", StringComparison.Ordinal))
                Interlocked.Increment(ref inFlight);
            else if (e.Key.EndsWith(".Stop", StringComparison.Ordinal))
                Interlocked.Decrement(ref inFlight);
        }

        public void OnCompleted() { }

        public void OnError(Exception error) { }
    }
}
