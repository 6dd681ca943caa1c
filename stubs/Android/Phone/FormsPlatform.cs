// Stand-in for Xamarin.Forms' Android platform layer: what Forms.Init and
// FormsAppCompatActivity.LoadApplication do on the stand-in phone (DESIGN.md section 3).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    public static class FormsPlatform
    {
        static readonly object Subscriber = new object();
        static Application _app;
        static PlatformNavigation _navigation;
        static List<Page> _shown = new List<Page>();
        static int _updatePosted;
        static bool _initialized;

        /// <summary>The application that LoadApplication made current, until Stop.</summary>
        public static Application App => _app;

        /// <summary>Called by Xamarin.Forms.Forms.Init(activity, bundle).</summary>
        public static void Init(object activity)
        {
            if (_initialized) return;
            _initialized = true;
            Screen.Listen();
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (page, args) => Screen.ShowAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, (page, args) => Screen.ShowActionSheet(args));
        }

        /// <summary>Called by FormsAppCompatActivity.LoadApplication(app).</summary>
        public static void LoadApplication(Application application)
        {
            if (_app == application) return;
            Stop();
            _app = application;
            Application.Current = application;
            _navigation = new PlatformNavigation();
            application.NavigationProxy.Inner = _navigation;
            application.PropertyChanged += OnApplicationPropertyChanged;
            // As FormsAppCompatActivity.OnStart after OnCreate.
            MainThread.Post(application.SendStart);
            PostUpdate();
        }

        /// <summary>Forgets the application (so that another one can be loaded in the same process).</summary>
        public static void Stop()
        {
            if (_app == null) return;
            _app.PropertyChanged -= OnApplicationPropertyChanged;
            foreach (var page in _shown) Unwatch(page);
            _shown = new List<Page>();
            if (Application.Current == _app) Application.ClearCurrent();
            _app = null;
            _navigation = null;
        }

        static void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Application.MainPage)) return;
            // As Platform.SetPage: a new main page replaces the modal stack too.
            _navigation?.Modals.Clear();
            PostUpdate();
        }

        static void OnPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage") PostUpdate();
        }

        // What a NavigationPage renderer does: the push completes once the new page is shown.
        static void OnPushRequested(object sender, NavigationRequestedEventArgs e) => e.Task = Shown();

        static void Watch(Page page)
        {
            page.PropertyChanged += OnPagePropertyChanged;
            if (page is INavigationPageController nav) nav.PushRequested += OnPushRequested;
        }

        static void Unwatch(Page page)
        {
            page.PropertyChanged -= OnPagePropertyChanged;
            if (page is INavigationPageController nav) nav.PushRequested -= OnPushRequested;
        }

        /// <summary>The shown pages, outermost first: top modal (else main page), then each container's current page.</summary>
        public static List<Page> VisibleChain()
        {
            var chain = new List<Page>();
            var page = _navigation?.Modals.LastOrDefault() ?? _app?.MainPage;
            while (page != null && !chain.Contains(page))
            {
                chain.Add(page);
                page = (page as IPageContainer<Page>)?.CurrentPage;
            }
            return chain;
        }

        static void PostUpdate()
        {
            if (Interlocked.Exchange(ref _updatePosted, 1) == 0) MainThread.Post(Update);
        }

        static Task<bool> Shown()
        {
            var done = new TaskCompletionSource<bool>();
            MainThread.Post(() => { Update(); done.SetResult(true); });
            return done.Task;
        }

        /// <summary>Sends Disappearing to the pages no longer shown and Appearing to the newly shown ones.</summary>
        static void Update()
        {
            Interlocked.Exchange(ref _updatePosted, 0);
            if (_app == null) return;
            var chain = VisibleChain();
            var old = _shown;
            _shown = chain;
            for (int i = old.Count - 1; i >= 0; i--)
            {
                if (chain.Contains(old[i])) continue;
                Unwatch(old[i]);
                old[i].SendDisappearing();
            }
            var added = chain.Where(p => !old.Contains(p)).ToList();
            foreach (var page in added)
            {
                Watch(page);
                page.IsPlatformEnabled = true;
            }
            foreach (var page in added) page.SendAppearing();
        }

        /// <summary>The platform's part of navigation (as Platform on Android): the modal stack.</summary>
        class PlatformNavigation : INavigation
        {
            public readonly List<Page> Modals = new List<Page>();

            public IReadOnlyList<Page> ModalStack => Modals.ToList();
            public IReadOnlyList<Page> NavigationStack => new List<Page>();

            public Task PushModalAsync(Page page) => PushModalAsync(page, true);
            public Task PushModalAsync(Page page, bool animated)
            {
                Modals.Add(page);
                return Shown();
            }

            public Task<Page> PopModalAsync() => PopModalAsync(true);
            public async Task<Page> PopModalAsync(bool animated)
            {
                var page = Modals[Modals.Count - 1];
                Modals.RemoveAt(Modals.Count - 1);
                await Shown();
                return page;
            }

            static Exception Global() => new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
            public void InsertPageBefore(Page page, Page before) => throw Global();
            public Task<Page> PopAsync() => throw Global();
            public Task<Page> PopAsync(bool animated) => throw Global();
            public Task PopToRootAsync() => throw Global();
            public Task PopToRootAsync(bool animated) => throw Global();
            public Task PushAsync(Page page) => throw Global();
            public Task PushAsync(Page page, bool animated) => throw Global();
            public void RemovePage(Page page) => throw Global();
        }

        class PlatformServices : IPlatformServices
        {
            static readonly HashSet<Timer> Timers = new HashSet<Timer>();

            public bool IsInvokeRequired => !MainThread.IsMainThread;
            /// <summary>
            /// Always Light here; Xamarin.Forms on Android reads the device's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => MainThread.Post(action);
            public Ticker CreateTicker() => new PhoneTicker();
            /// <summary>
            /// Filtered to assemblies with a given name prefix plus the Forms assembly; the
            /// Xamarin.Forms Android platform returns every assembly in the app domain.
            /// </summary>
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetName().Name.StartsWith("AnimalsOfCostaRica") || a == typeof(Device).Assembly).ToArray();

            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) =>
                string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Subtitle: return 16;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using (var client = new HttpClient())
                    return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
            }

            /// <summary>
            /// Throws here; Xamarin.Forms on Android returns a wrapper over the app's isolated
            /// storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            /// <summary>
            /// Shows a line instead of starting a view intent for the URI, which is what
            /// Xamarin.Forms on Android does.
            /// </summary>
            public void OpenUriAction(Uri uri) => Phone.Show("Opened: " + uri);

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => MainThread.Post(() =>
                {
                    if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else lock (Timers) { Timers.Remove(timer); timer.Dispose(); }
                }));
                lock (Timers) Timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }

            public void QuitApplication() { }

            /// <summary>
            /// A fixed 100 by 40 for every view; Xamarin.Forms on Android measures the native view
            /// against the constraints.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(100, 40));
        }

        /// <summary>Animation frames every 16 ms on the main thread.</summary>
        class PhoneTicker : Ticker
        {
            Timer _timer;
            protected override void EnableTimer() => _timer = new Timer(_ => MainThread.Post(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() { _timer?.Dispose(); _timer = null; }
        }

        class PhoneDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// Fixed sizes, not read from a display.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
