/*
 * Android application class. It registers the platform implementations of the core interfaces, the
 * custom renderers and the switch cell renderer for Xamarin.Forms. It also holds the Forms app
 * between the splash and main activities. Its static setup methods fill the screen size and the
 * download paths in Settings, so they have to run before code reads those values.
 */
using System;
using System.IO;

using Android.App;
using Android.Runtime;

using Plugin.DownloadManager;
using Xamarin.Forms;

using AnimalsOfCostaRica.Core;
using AnimalsOfCostaRica.Core.Controls;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Droid;
using AnimalsOfCostaRica.Droid.Helpers;
using AnimalsOfCostaRica.Droid.Services;

[assembly: Dependency(typeof(DatabaseHelper))]
[assembly: Dependency(typeof(FileHelper))]
[assembly: Dependency(typeof(ImageHelper))]
[assembly: Dependency(typeof(InformationHelper))]
[assembly: Dependency(typeof(NotificationHelper))]
[assembly: Dependency(typeof(PermissionHelper))]
[assembly: Dependency(typeof(AppSettingsHelper))]
[assembly: ExportRenderer(typeof(BlurStackLayout), typeof(BlurStackLayoutRenderer))]
[assembly: ExportRenderer(typeof(ColorfulProgressBar), typeof(ColorfulProgressBarRenderer))]
[assembly: ExportRenderer(typeof(CircularBoxView), typeof(CustomBoxView))]
[assembly: ExportRenderer(typeof(ImageZoomSliderView), typeof(ImageZoomSliderRenderer))]
[assembly: ExportRenderer(typeof(MyListView), typeof(AlwaysOnScrollBarListViewRenderer))]
[assembly: ExportRenderer(typeof(MySearchBar), typeof(CustomSearchBar))]
[assembly: ExportRenderer(typeof(ScrollView), typeof(NoScrollBarScrollViewRenderer))]
[assembly: ExportCell(typeof(SwitchCell), typeof(CustomSwitchCellRenderer))]

namespace AnimalsOfCostaRica.Droid
{
    [Application]
    public class MainApplication : Android.App.Application
    {
        /// <summary>
        /// Physical pixels from the display metrics; both stay zero until SetScreenDimensions has
        /// run.
        /// </summary>
        public static int ScreenWidth { get; private set; }
        public static int ScreenHeight { get; private set; }

        /// <summary>
        /// Created by SplashActivity and loaded by MainActivity.
        /// </summary>
        public Xamarin.Forms.Application FormsApp { get; set; }

        /// <summary>
        /// The handle and ownership constructor is the one the Xamarin.Android runtime uses to
        /// create the managed object for the Java application.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public static void SetScreenDimensions()
        {
            // Context here is the static application context, so this works without an activity.
            var metrics = Context.Resources.DisplayMetrics;
            ScreenWidth = metrics.WidthPixels;
            ScreenHeight = metrics.HeightPixels;
        }

        /// <summary>
        /// Downloads go to a folder in the app's files, or to the SD card's app folder when one is
        /// in; the download manager saves each file there under its URL's file name.
        /// </summary>
        public static void SetDownloadFilePath()
        {
            // On Android, SpecialFolder.Personal is the app's private files folder.
            Settings.DefaultDownloadPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "downloads");
            // CreateDirectory does nothing when the folder already exists, so calling this on each
            // start is fine.
            Directory.CreateDirectory(Settings.DefaultDownloadPath);
            // An empty string here means no removable storage; the path choice below tests for
            // exactly that.
            Settings.RemovableStorageDownloadPath = new InformationHelper().RemovableStoragePath;

            CrossDownloadManager.PathNameForDownloadedFile = file =>
            {
                // A card put in after the start has its folder too; extraction looks there.
                Settings.RemovableStorageDownloadPath = new InformationHelper().RemovableStoragePath;
                // Example: for a URL ending in "My%20Base.zip", with a card present and
                // ShouldUseRemovableStorage on, the file goes to the card folder as "My Base.zip";
                // if either is missing it goes to the "downloads" folder instead.
                return Path.Combine(Settings.ShouldUseRemovableStorage && Settings.RemovableStorageDownloadPath != string.Empty
                    ? Settings.RemovableStorageDownloadPath : Settings.DefaultDownloadPath, System.Net.WebUtility.UrlDecode(Path.GetFileName(file.Url)));
            };
        }
    }
}
