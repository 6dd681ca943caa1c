/*
 * Selects package files to download from the local Realm database, checks free storage, then
 * starts every file through the shared cross-platform download manager and reports the batch
 * outcome through Completed. The constructor resolves the URL set and the expected byte count up
 * front. Start runs the space check, requires a DownloadPropertyChanged subscriber, and hooks each
 * file's PropertyChanged into that event. Callers report each finished file through
 * CompleteDownload and progress through AddToTotalBytesWritten. CompleteDownload, CancelDownload
 * and FailDownload each clear Completed after firing it, and HasCompleted stops cancel and fail
 * from reporting twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.DownloadManager;
using Plugin.DownloadManager.Abstractions;
using Realms;
using Xamarin.Forms;

using File = AnimalsOfCostaRica.Core.Models.RealmDB.File;

namespace AnimalsOfCostaRica.Core.Helpers
{
    /// <summary>
    /// Tracks one batch of file downloads: the URL set is fixed at construction and Completed is
    /// cleared after it fires, so a new batch needs a new instance.
    /// </summary>
    public class DownloadManager : IDisposable
    {
        /// <summary>
        /// Margin used by HasEnoughSpaceFor: 0.50 adds half the requested size again before
        /// comparing it with free space.
        /// </summary>
        private const double FREE_SPACE_CHECK_ADDITIONAL_PERCENTAGE = 0.50;

        #region Properties

        public IDownloadManager Downloader { get; private set; }
        public int DownloadsCompleted { get; private set; }
        public int DownloadsToBeCompleted { get; private set; }
        public bool HasCompleted { get; private set; }
        public bool IsUpdate { get; private set; }
        public bool IsHiResDownload { get; private set; }
        public string PackagesName { get; private set; }

        public string[] PackageStoreIds { get; private set; }

        public long TotalBytesExpected { get; private set; }
        public long TotalBytesWritten { get; private set; }
        /// <summary>
        /// Start seeds an entry of 0 for each started file's Url; this class never writes these
        /// entries again.
        /// </summary>
        public Dictionary<string, long> TotalBytesWrittenHistory { get; private set; }
        /// <summary>
        /// Keys are the encoded download URLs that Start hands to CreateDownloadFile; values are
        /// the file names taken from the unencoded URL.
        /// </summary>
        public Dictionary<string, string> Urls { get; private set; }

        #endregion

        #region Events

        public event EventHandler<DownloadStatusArgs> Completed;
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> DownloadPropertyChanged;
        public event EventHandler Started;

        #endregion

        /// <summary>
        /// Start sets this before doing anything else, and FailDownload reports its negation. It
        /// begins as true, so a FailDownload before Start does not report missing space.
        /// </summary>
        private bool HasEnoughSpace = true;

        public DownloadManager(string[] packageStoreIds, bool shouldDownloadHiRes = true)
        {
            long totalByteSize;

            // GetUrls fills totalByteSize with the summed ByteSize of only the files it selected.
            Urls                       = GetUrls(out totalByteSize, packageStoreIds, shouldDownloadHiRes);
            // Together with the 50% margin in HasEnoughSpaceFor, free space must exceed three
            // times the file sizes: 100 MB of files gives 200 MB expected and a 300 MB check.
            TotalBytesExpected         = totalByteSize * 2; //x2 for emulating additional space that needed for extracting the zip file.
            DownloadsToBeCompleted     = Urls.Count;
            DownloadsCompleted         = 0;
            Downloader                 = CrossDownloadManager.Current;
            HasCompleted               = false;
            IsHiResDownload            = shouldDownloadHiRes;
            // Only null counts as an update here, although GetUrls also takes the update path for
            // an empty array.
            IsUpdate                   = packageStoreIds == null;
            PackagesName               = BuildPackagesName(packageStoreIds);
            PackageStoreIds            = packageStoreIds;
            TotalBytesWritten          = 0;
            TotalBytesWrittenHistory   = new Dictionary<string, long>();

        }

        #region Public Methods

        /// <summary>
        /// Unsubscribing first stops a finished file's progress from reaching
        /// DownloadPropertyChanged. The count is compared for equality, so Completed fires when it
        /// reaches DownloadsToBeCompleted; later calls find Completed already null.
        /// </summary>
        public void CompleteDownload(IDownloadFile download)
        {
            //Remove event from the download.
            download.PropertyChanged -= FireDownloadPropertyChanged;

            // Record that we've downloaded one of the files being used by the product
            DownloadsCompleted++;

            // Check to see if the download is complete.
            if (DownloadsCompleted == DownloadsToBeCompleted)
            {
                HasCompleted = true;
                Completed?.Invoke(this, new DownloadStatusArgs(true, false, false, IsHiResDownload));
                // Clearing the handlers after invoking them keeps any later path from notifying
                // the same subscribers again.
                Completed = null;
            }
        }

        public void CancelDownload()
        {
            // After a completion, cancel or fail has already set HasCompleted, this does nothing.
            if(!HasCompleted)
            {
                HasCompleted = true;
                // AbortAll acts on the shared CrossDownloadManager.Current instance rather than on
                // this batch's files one by one.
                Downloader.AbortAll();
                Completed?.Invoke(this, new DownloadStatusArgs(false, false, false, true));
                Completed = null;
            }
        }

        public void FailDownload()
        {
            if(!HasCompleted)
            {
                HasCompleted = true;
                Downloader.AbortAll();
                // Unlike CancelDownload, the second argument is true. The third is true only when
                // the space check in Start failed.
                Completed?.Invoke(this, new DownloadStatusArgs(false, true, !HasEnoughSpace, true));
                Completed = null;
            }
        }

        public void AddToTotalBytesWritten(long totalBytesWritten)
        {
            // Adds the argument to the running sum; only Dispose resets it.
            TotalBytesWritten += totalBytesWritten;
        }

        /// <summary>
        /// The space check runs before the subscriber check, so an out-of-space batch fails through
        /// Completed instead of throwing.
        /// </summary>
        public void Start()
        {
            //Make sure there's enough space for the download.
            HasEnoughSpace = HasEnoughSpaceFor(TotalBytesExpected);

            if (!HasEnoughSpace)
            {
                //Can't download, stop the process.
                FailDownload();
                return;
            }

            if (DownloadPropertyChanged == null)
            {
                throw new Exception("DownloadManager.DownloadPropertyChanged not subscribed to.");
            }

            // An empty URL set, meaning nothing was missing or outdated, is also a failure. Its
            // third status argument is false as long as free space is above zero.
            if(Urls != null && Urls.Any())
            {
                //Let subscribers know the download is starting
                Started?.Invoke(this, new EventArgs());
                
                foreach (KeyValuePair<string, string> keyValue in Urls)
                {
                    IDownloadFile storeZipFile = Downloader.CreateDownloadFile(keyValue.Key);
                    storeZipFile.PropertyChanged += FireDownloadPropertyChanged;
                    // Dictionary.Add throws if two files report the same Url.
                    TotalBytesWrittenHistory.Add(storeZipFile.Url, 0);
                    // The cellular-data setting is read from Settings at the moment each file
                    // starts.
                    Downloader.Start(storeZipFile, Settings.AllowDownloadOverCellularData); //Start Download
                }
            }
            else
            {
                FailDownload();
            }
        }

        /// <summary>
        /// HasCompleted, IsHiResDownload and HasEnoughSpace keep their values.
        /// </summary>
        public void Dispose()
        {
            Completed                 = null;
            DownloadPropertyChanged   = null;
            Downloader                = null;
            DownloadsCompleted        = 0;
            DownloadsToBeCompleted    = 0;
            IsUpdate                  = false;
            PackagesName              = null;
            PackageStoreIds           = null;
            Started                   = null;
            TotalBytesExpected        = 0;
            TotalBytesWritten         = 0;

            if (TotalBytesWrittenHistory != null)
            {
                TotalBytesWrittenHistory.Clear();
            }
            TotalBytesWrittenHistory  = null;

            if(Urls != null)
            {
                Urls.Clear();
            }
            Urls                      = null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null or empty store-id array selects the update path; otherwise only the named
        /// packages are considered.
        /// </summary>
        private Dictionary<string, string> GetUrls(out long downloadSize, string[] productStoreIds = null, bool shouldDownloadHiRes = true)
        {
            if (productStoreIds != null && productStoreIds.Any())
            {
                return GetPackageUrlsByStoreId(productStoreIds, out downloadSize, shouldDownloadHiRes);
            }
            return GetUpdateUrls(out downloadSize, shouldDownloadHiRes);
        }

        /// <summary>
        /// Picks files from released packages only when they are update candidates and also missing
        /// or outdated. A candidate is a file whose encoded URL contains "demo", or a hi-res file
        /// of an installed package. For example, a hi-res file of a package that is not installed
        /// is skipped, and so is a missing file that is neither demo nor hires.
        /// </summary>
        private Dictionary<string, string> GetUpdateUrls(out long downloadSize, bool shouldDownloadHiRes)
        {
            downloadSize = 0;
            var results = new Dictionary<string, string>();
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                foreach (var package in realm.All<Package>().Where(x => x.ReadyForRelease))
                {
                    if (package.Files != null && package.Files.Any())
                    {
                        foreach (var file in package.Files)
                        {
                            var encodedUrl = EncodeUrl(file.Url);
                            var fileName = Path.GetFileName(file.Url);

                            // Both markers are matched case-insensitively on the encoded URL.
                            var isDemo = encodedUrl.ToLower().Contains("demo");
                            var isHiRes = encodedUrl.ToLower().Contains("hires");

                            if(isHiRes && !shouldDownloadHiRes)
                            {
                                continue;
                            }

                            var isHiResOfInstalledPackage = isHiRes && package.IsInstalled;

                            var isUpdateCandidate = isDemo || isHiResOfInstalledPackage;
                            // Outdated means the installed files' database version differs,
                            // ignoring case, from the update database version; this comparison
                            // gives the same result for every file.
                            var isInstalledVersionCurrent = Settings.UpdateDatabaseVersion.ToLower().Equals(Settings.InstalledPackageFilesDbVersion.ToLower());
                            var isInstalledButOutdated = file.IsInstalled && !isInstalledVersionCurrent;
                            var isMissingOrOutdated = !file.IsInstalled || isInstalledButOutdated;

                            var shouldDownload = isUpdateCandidate && isMissingOrOutdated;
                            if (shouldDownload)
                            {
                                downloadSize += file.ByteSize;
                                // Add throws if two files encode to the same URL.
                                results.Add(encodedUrl, fileName);
                            }
                        }
                    }
                }
            }
            return results;
        }

        private Dictionary<string, string> GetPackageUrlsByStoreId(string[] productStoreIds, out long downloadSize, bool shouldDownloadHiRes)
        {
            downloadSize = 0;
            var results = new Dictionary<string, string>();
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                List<Package> packages;
                // If any store id matches the complete package's id, the whole request becomes the
                // single package whose Id is "Package-2", without the ReadyForRelease filter.
                if (productStoreIds.Any(x => x.Equals(InAppPurchaseHelper.GetCompletePackageStoreId())))
                {
                    packages = realm.All<Package>().Where(x => x.Id.Equals("Package-2")).ToList();
                }
                else
                {
                    // ToList runs before Where, so the store-id and release filter is applied in
                    // memory over every package.
                    packages = realm.All<Package>().ToList().Where(x => productStoreIds.Contains(x.StoreId) && x.ReadyForRelease).ToList();
                }
                
                foreach (var package in packages)
                {
                    if (package.Files != null && package.Files.Any())
                    {
                        foreach (var file in package.Files)
                        {
                            var encodedUrl = EncodeUrl(file.Url);
                            var fileName = Path.GetFileName(file.Url);

                            if (encodedUrl.ToLower().Contains("hires") && !shouldDownloadHiRes)
                            {
                                continue;
                            }

                            var isInstalledVersionCurrent = Settings.UpdateDatabaseVersion.ToLower().Equals(Settings.InstalledPackageFilesDbVersion.ToLower());
                            var isInstalledButOutdated = file.IsInstalled && !isInstalledVersionCurrent;
                            // Unlike the update path there is no demo or hi-res candidate rule:
                            // every missing or outdated file is taken, except hi-res files when
                            // they were not requested.
                            var shouldDownload = !file.IsInstalled || isInstalledButOutdated;
                            if (shouldDownload)
                            {
                                downloadSize += file.ByteSize;
                                results.Add(encodedUrl, fileName);
                            }
                        }
                    }
                }
            }
            return results;
        }

        private string EncodeUrl(string url)
        {
            return System.Net.WebUtility.UrlEncode(url).Replace("%3A", ":").Replace("%2F", "/");
        }

        /// <summary>
        /// Builds a display name such as "Birds package" for one id or "Birds, Frogs packages" for
        /// several; null or empty input gives an empty string. With several ids, the order follows
        /// the database query, not the input array.
        /// </summary>
        private string BuildPackagesName(string[] packageStoreIds)
        {
            var results = string.Empty;

            if (packageStoreIds != null && packageStoreIds.Any())
            {
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    if (packageStoreIds.Count() == 1)
                    {
                        results = $"{realm.All<Package>().FirstOrDefault(x => x.StoreId.Equals(packageStoreIds[0])).EnName} package";
                    }
                    else
                    {
                        var packages = realm.All<Package>().ToList().Where(x => packageStoreIds.Contains(x.StoreId));
                        foreach (var package in packages)
                        {
                            results += package == packages.Last() ? $"{package.EnName} packages" : $"{package.EnName}, ";
                        }
                    }
                }
            }
            return results;
        }

        #endregion

        #region Events

        /// <summary>
        /// This makes IDownloadFile.DownloadPropertyChaged accessible publically.
        /// </summary>
        private void FireDownloadPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender passed on is the IDownloadFile, not this manager, so handlers can read
            // the file's own state.
            DownloadPropertyChanged?.Invoke(sender, e);
        }

        #endregion

        #region Statics

        /// <summary>
        /// Static, so it can be called without a manager. Settings.ShouldUseRemovableStorage
        /// decides whether removable or internal free space is checked.
        /// </summary>
        public static bool HasEnoughSpaceFor(long downloadSize)
        {
            var infoManager = DependencyService.Get<IInformationHelper>();
            var freeSpace = Settings.ShouldUseRemovableStorage ? infoManager.RemovableStorageFreeSpace : infoManager.InternalStorageFreeSpace;

            downloadSize += (long)(downloadSize * FREE_SPACE_CHECK_ADDITIONAL_PERCENTAGE);
            // The comparison is strictly greater, so free space equal to the padded size fails.
            // For example, 200 MB requested becomes 300 MB after the margin.
            return freeSpace > downloadSize;
        }

        #endregion
    }
}
