// Stand-in for the phone's launcher and activity manager: starts the app as Android does and runs activity lifecycles on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace StandIn
{
    public static partial class Phone
    {
        /// <summary>Environment variable naming the folder that holds the phone's storage; default: a folder in /tmp.</summary>
        public const string RootVariable = "STANDIN_PHONE_DIR";

        /// <summary>The app's home folder; HOME points here, so SpecialFolder.Personal is DataDir.</summary>
        public static string HomeDir { get; private set; }

        /// <summary>The app's project folder (Properties/AndroidManifest.xml, Assets).</summary>
        public static string AppDir { get; private set; }

        /// <summary>The primary external files folder (first entry of GetExternalFilesDirs).</summary>
        public static string ExternalDir { get; set; } = Path.Combine(Path.GetTempPath(), "phone", "external");

        public static string PackageName { get; private set; } = "";
        public static string VersionName { get; private set; } = "";

        /// <summary>The resumed activity, or null when none is (before start, after the last one finished).</summary>
        public static Activity CurrentActivity { get; private set; }

        static readonly List<Activity> Activities = new List<Activity>();

        /// <summary>Sets up the phone's folders and, on the main thread, creates the app's [Application] and starts its MainLauncher activity.</summary>
        public static void Start(Assembly appAssembly, string appDir)
        {
            var root = System.Environment.GetEnvironmentVariable(RootVariable);
            if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "standin-phone");
            root = Path.GetFullPath(root);
            HomeDir = Path.Combine(root, "home");
            DataDir = Path.Combine(HomeDir, "Documents");
            Directory.CreateDirectory(DataDir);
            System.Environment.SetEnvironmentVariable("HOME", HomeDir);
            AppDir = Path.GetFullPath(appDir);

            MainThread.Post(() =>
            {
                Activities.Clear();
                CurrentActivity = null;
                ReadManifest();
                ExternalDir = Path.Combine(root, "storage", "Android", "data", PackageName, "files");
                SdCardDir = Path.Combine(root, "sdcard", "Android", "data", PackageName, "files");

                var types = appAssembly.GetTypes();
                var appType = types.FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                var app = appType != null
                    ? (Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                    : new Application();
                Application.Current = app;
                app.OnCreate();

                var launcher = types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                Launch(new Intent(app, launcher));
            });
        }

        static void ReadManifest()
        {
            var file = Path.Combine(AppDir, "Properties", "AndroidManifest.xml");
            if (!File.Exists(file)) return;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var manifest = XDocument.Load(file).Root;
            PackageName = (string)manifest.Attribute("package") ?? "";
            VersionName = (string)manifest.Attribute(android + "versionName") ?? "";
        }

        /// <summary>Context.StartActivity: the named activity is created and resumed on the main thread.</summary>
        public static void StartActivity(Intent intent)
        {
            if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component)) return;
            MainThread.Post(() => Launch(intent));
        }

        static void Launch(Intent intent)
        {
            var previous = CurrentActivity;
            previous?.OnPause();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            Activities.Add(activity);
            Resume(activity, created: true);
        }

        static void Resume(Activity activity, bool created)
        {
            CurrentActivity = activity;
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
            if (created)
            {
                activity.OnCreate(null);
                activity.OnStart();
            }
            activity.OnResume();
        }

        /// <summary>Activity.Finish: the activity is paused if resumed, then destroyed; the one below it resumes.</summary>
        public static void FinishActivity(Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            MainThread.Post(() =>
            {
                var wasCurrent = CurrentActivity == activity;
                if (wasCurrent) activity.OnPause();
                activity.OnStop();
                activity.OnDestroy();
                Activities.Remove(activity);
                if (!wasCurrent) return;
                CurrentActivity = null;
                var below = Activities.LastOrDefault();
                if (below != null) Resume(below, created: false);
            });
        }

        /// <summary>The hardware Back button: sent to the resumed activity on the main thread.</summary>
        public static void Back() => MainThread.Post(() => CurrentActivity?.OnBackPressed());
    }
}
