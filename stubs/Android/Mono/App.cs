// Stand-in for Mono.Android's app model (Android.App, Android.Content*, Android.OS, Android.Runtime, Android.Net, Android.Provider, Java.Lang, Java.IO) on the stand-in phone.
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { }
        /// <summary>
        /// Does nothing here; Mono.Android's Dispose releases the object's Java handle.
        /// </summary>
        public void Dispose() { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public enum BuildVersionCodes { O = 26, P = 28 }

    public static class Build
    {
        /// <summary>
        /// Fixed in this stub, as is SdkInt below; on a device both come from the running build.
        /// </summary>
        public static string Fingerprint => "standin/phone";
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Environment
    {
        public static Java.IO.File DataDirectory => new Java.IO.File(StandIn.Phone.DataDir);
    }

    /// <summary>Free space of the file system that holds the path.</summary>
    public class StatFs : Java.Lang.Object
    {
        readonly long _available;
        public StatFs(string path)
        {
            var full = System.IO.Path.GetFullPath(path);
            var drive = DriveInfo.GetDrives()
                .Where(d => { try { return d.IsReady && IsUnder(full, d.RootDirectory.FullName); } catch { return false; } })
                .OrderByDescending(d => d.RootDirectory.FullName.Length).FirstOrDefault();
            _available = drive?.AvailableFreeSpace ?? 0;
        }
        static bool IsUnder(string path, string root) =>
            path == root || path.StartsWith(root.TrimEnd('/') + "/", StringComparison.Ordinal);
        /// <summary>
        /// Fixed at 4096 here rather than the file system's own block size, so with 10000 bytes
        /// free AvailableBlocksLong gives 2 and the remainder is dropped.
        /// </summary>
        public long BlockSizeLong => 4096;
        public long AvailableBlocksLong => _available / BlockSizeLong;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;
        Uri(string text) { _text = text; }
        /// <summary>
        /// Joins the parts as given; Android's Uri.fromParts encodes the scheme-specific part and
        /// the fragment.
        /// </summary>
        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new Uri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));
        public override string ToString() => _text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1, Sensor = 4 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    [Flags]
    public enum PackageInfoFlags { None = 0 }

    public class PackageItemInfo : Java.Lang.Object
    {
        public string PackageName;
    }

    public class ApplicationInfo : PackageItemInfo { }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName;
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Ignores both arguments in this stub; Android throws NameNotFoundException for a package
        /// that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            new PackageInfo { VersionName = StandIn.Phone.VersionName };
    }
}

namespace Android.Content.Res
{
    /// <summary>Reads the app's Assets folder.</summary>
    public class AssetManager : Java.Lang.Object
    {
        static string Root => System.IO.Path.Combine(StandIn.Phone.AppDir ?? ".", "Assets");
        public string[] List(string path)
        {
            var dir = System.IO.Path.Combine(Root, path ?? "");
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.EnumerateFileSystemEntries(dir).Select(System.IO.Path.GetFileName).ToArray();
        }
        public Stream Open(string fileName) => File.OpenRead(System.IO.Path.Combine(Root, fileName));
    }

    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        /// <summary>
        /// Every name gives 0 here, which Android returns only when no such resource exists.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => 0;
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NoAnimation = 65536, NewTask = 268435456, SingleTop = 536870912 }

    public class Intent : Java.Lang.Object
    {
        public Intent(string action) { }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Type Component { get; }
        /// <summary>
        /// These ignore their arguments in this stub, as does the action constructor; on Android
        /// the flags, data and action are kept on the intent.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;
        public Intent SetFlags(ActivityFlags flags) => this;
        public Intent SetData(Android.Net.Uri data) => this;
    }

    /// <summary>The app's context: one app runs on the stand-in phone.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string LayoutInflaterService = "layout_inflater";

        static readonly Resources SharedResources = new Resources();
        static readonly AssetManager SharedAssets = new AssetManager();
        static readonly PackageManager SharedPackageManager = new PackageManager();
        static Android.App.NotificationManager _notificationManager;

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext => (Context)Android.App.Application.Current ?? this;
        public virtual string PackageName => StandIn.Phone.PackageName;
        public virtual PackageManager PackageManager => SharedPackageManager;
        public virtual ApplicationInfo ApplicationInfo => new ApplicationInfo { PackageName = PackageName };
        public virtual AssetManager Assets => SharedAssets;
        public virtual Resources Resources => SharedResources;

        /// <summary>The primary external files dir, then the SD card's while one is in.</summary>
        public virtual Java.IO.File[] GetExternalFilesDirs(string type)
        {
            var dirs = StandIn.Phone.HasSdCard
                ? new[] { StandIn.Phone.ExternalDir, StandIn.Phone.SdCardDir }
                : new[] { StandIn.Phone.ExternalDir };
            foreach (var d in dirs) Directory.CreateDirectory(d);
            return dirs.Select(d => new Java.IO.File(d)).ToArray();
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case NotificationService:
                    return _notificationManager ??= new Android.App.NotificationManager();
                case LayoutInflaterService:
                    return new Android.Views.LayoutInflater(this);
                default:
                    return null;
            }
        }

        public virtual void StartActivity(Intent intent) => StandIn.Phone.StartActivity(intent);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label;
        public string Icon;
        public string RoundIcon;
        public string Theme;
        public bool MainLauncher;
        public LaunchMode LaunchMode;
        public ConfigChanges ConfigurationChanges;
    }

    public enum LaunchMode { SingleTop = 1 }

    public class Application : ContextWrapper
    {
        internal static Application Current;

        public Application() { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The application context (the app's Application object once started).</summary>
        public static Context Context => (Context)Current ?? Fallback;
        static readonly Context Fallback = new ContextWrapper();

        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
    }

    public class Activity : Android.Views.ContextThemeWrapper
    {
        public Activity() { }

        public Application Application => Application.Current;
        public bool IsFinishing { get; internal set; }
        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        public virtual void OnBackPressed() => Finish();

        public virtual void Finish() => StandIn.Phone.FinishActivity(this);
        /// <summary>
        /// Ignores the layout id here; Android inflates that layout into the activity.
        /// </summary>
        public void SetContentView(int layoutResID) { }
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
        public string Id { get; }
        public int LightColor { get; set; }
        public void EnableVibration(bool vibration) { }
    }

    [Flags]
    public enum NotificationDefaults { Sound = 1, Vibrate = 2 }

    [Flags]
    public enum NotificationFlags { AutoCancel = 16 }

    public enum NotificationImportance { High = 4 }

    public class Notification : Java.Lang.Object
    {
        public NotificationFlags Flags;
        internal string Title;
        internal string Text;
    }

    /// <summary>Shows each notification as a line on the phone's screen.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        readonly System.Collections.Generic.Dictionary<string, NotificationChannel> _channels = new System.Collections.Generic.Dictionary<string, NotificationChannel>();

        public NotificationChannel GetNotificationChannel(string channelId)
        {
            lock (_channels) return _channels.TryGetValue(channelId, out var c) ? c : null;
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels) _channels[channel.Id] = channel;
        }

        /// <summary>
        /// The id is ignored here; on Android a notification posted with the same id replaces the
        /// earlier one.
        /// </summary>
        public void Notify(int id, Notification notification) =>
            StandIn.Phone.Show("Notification: " + notification.Title + ": " + notification.Text);
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 134217728 }

    public class PendingIntent : Java.Lang.Object
    {
        /// <summary>
        /// Returns an empty intent and ignores every argument in this stub.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }
}
