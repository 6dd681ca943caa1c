using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using AnimalsOfCostaRica.Core.Helpers;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// The state and start-up steps shared by every page. The platform calls SetUpDatabase before
    /// anything touches Constants or Realm, so nothing static here reads them on its own.
    /// </summary>
    public partial class App
    {
        static HomePage _home;
        static bool? _needUpdateDemoPkg;

        /// <summary>
        /// The one progress bar state every page's download bar binds to.
        /// </summary>
        public static ProgressBarViewModel ProgressBarVM { get; } = new ProgressBarViewModel();

        public static bool IsEmulator { get; set; }

        /// <summary>
        /// Prefix of the analytics event names, e.g. "Android" or "AndroidEmulator".
        /// </summary>
        public static string DeviceName => Device.RuntimePlatform + (IsEmulator ? "Emulator" : string.Empty);

        /// <summary>
        /// A new database has been downloaded; it is installed at the next start, and nothing more
        /// is downloaded until then.
        /// </summary>
        public static bool NeedsRestart { get; private set; }

        public static bool IsUpdatingDemoPkg { get; set; }

        public static bool NeedUpdateDemoPkg => _needUpdateDemoPkg ?? SetNeedUpdateDemoPkg();

        public static HomePage Home => _home ?? (_home = new HomePage());

        public static NavigationPage Main { get; set; }

        public static Task ShowNeedsRestartAlert()
        {
            return UserDialogs.Instance.AlertAsync("A new database has been downloaded. Please close and restart the app to complete the update.", "Restart needed", "OK");
        }

        /// <summary>
        /// True while the demo package (Package-1) is not installed and has demo files that the
        /// thumbnail update (DownloadHelper.Download with no packages) would fetch. A completed
        /// thumbnail update marks the package installed, which ends the need.
        /// </summary>
        public static bool SetNeedUpdateDemoPkg()
        {
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                var demoPkg = realm.Find<Package>("Package-1");

                _needUpdateDemoPkg = !demoPkg.IsInstalled && demoPkg.Files.Any(f => !f.IsInstalled && f.Url.ToLower().Contains("demo"));
            }

            return _needUpdateDemoPkg.Value;
        }

        /// <summary>
        /// Resumes an interrupted download, else downloads the demo update, else offers the owned
        /// packages that are not installed. The demo update calls this again when it completes.
        /// </summary>
        public static async Task DownloadPurchasedPackages()
        {
            if (NeedsRestart || !ConnectivityHelper.HasValidConnection())
                return;

            var notInstalledStoreIds = (await InAppPurchaseHelper.UpdatePackageOwnershipInDb())
                .Where(p => !p.Installed).Select(p => p.ProductId).ToArray();

            DownloadHelper.ResumeLastDownload();

            if (DownloadHelper.IsDownloading)
                return;

            if (NeedUpdateDemoPkg)
                DownloadHelper.Download();
            else if (notInstalledStoreIds.Any())
                await Device.InvokeOnMainThreadAsync(() => DownloadHelper.DownloadByStoreIdAsync(notInstalledStoreIds));
        }

        public static async Task DownloadDatabaseUpdateAsync()
        {
            var cancellation = new CancellationTokenSource();
            bool isDownloaded;

            using (DialogHelper.ShowLoading("Downloading database update...", cancellation.Cancel))
            {
                isDownloaded = await DependencyService.Get<IDatabaseHelper>().DownloadUpdateAsync(cancellation.Token);
            }

            if (isDownloaded)
            {
                NeedsRestart = true;
                await ShowNeedsRestartAlert();
            }
        }

        /// <summary>
        /// Installs a downloaded database, else the shipped one when none or an older one is
        /// installed. With "Override database on next start" the version picked in Developer
        /// Options is downloaded first and kept even if older than the shipped one.
        /// </summary>
        public static void SetUpDatabase()
        {
            var databaseHelper = DependencyService.Get<IDatabaseHelper>();
            bool keepsOverride = Settings.ShouldOverrideDatabase && Settings.OverrideDatabaseVersion.Equals(Settings.InstalledDatabaseVersion);

            if (Settings.ShouldOverrideDatabase && !keepsOverride && Settings.OverrideDatabaseVersion.Equals(Settings.UpdateDatabaseVersion) && !databaseHelper.HasUpdate())
                Task.Run(() => databaseHelper.DownloadUpdateAsync(CancellationToken.None)).Wait();

            if (databaseHelper.HasUpdate())
                databaseHelper.Update();
            else if (!keepsOverride && databaseHelper.ShouldInstallShipped())
                databaseHelper.InstallShipped();
        }

        /// <summary>
        /// On the first run of 1.1.08 the thumbnails that an earlier version downloaded are deleted
        /// and the demo package is marked not installed, so its new thumbnails get downloaded.
        /// </summary>
        public static void RemoveOldThumbnails()
        {
            if (Settings.FirstRunV1108)
            {
                // Files were downloaded before only if an earlier version ran.
                Settings.ShouldRemoveOldThumbs = !string.IsNullOrEmpty(Settings.InstalledPackageFilesDbVersion);
                Settings.FirstRunV1108 = false;
            }

            if (!Settings.ShouldRemoveOldThumbs)
                return;

            var folders = new[] { Settings.DefaultDownloadPath, Settings.RemovableStorageDownloadPath }.Where(Directory.Exists).ToList();

            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                foreach (var thumb in realm.All<Photo>().ToList().Where(p => !string.IsNullOrEmpty(p.PictureThumb)))
                    folders.ForEach(folder => File.Delete(Path.Combine(folder, thumb.PictureThumb)));

                var demoPkg = realm.Find<Package>("Package-1");

                realm.Write(() =>
                {
                    foreach (var file in demoPkg.Files)
                        file.IsInstalled = false;

                    demoPkg.IsHiResInstalled = demoPkg.IsMedResInstalled = false;
                });
            }

            Settings.ShouldRemoveOldThumbs = false;
        }
    }
}
