/*
 * Coordinates package downloads around one static DownloadManager. DownloadByStoreIdAsync compares
 * the selected packages' file sizes with free space and opens a popup offering high or medium
 * resolution. Download creates the manager, wires its three events and starts it. Because a
 * non-null Manager is the in-progress flag, every entry point refuses to start while one exists,
 * and OnManagerCompleted detaches, disposes and nulls it. The packages, start time and resolution
 * of an attempt are saved in Settings when it starts so ResumeLastDownload can restart it, and
 * they are cleared on success, cancellation or lack of space.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ComponentModel;
using Xamarin;
using Xamarin.Forms;
using Xamarin.Essentials;
using Plugin.DownloadManager;
using Plugin.DownloadManager.Abstractions;
using Acr.UserDialogs;

using Realms;
using Rg.Plugins.Popup.Services;

using AnimalsOfCostaRica.Core.Models.RealmDB;
using AnimalsOfCostaRica.Core.Interfaces;
using AnimalsOfCostaRica.Core.Views;
using AnimalsOfCostaRica.Core.Messages;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;

namespace AnimalsOfCostaRica.Core.Helpers
{
    //This static class handles all downloads and installation of packages
    public static class DownloadHelper
    {
		/// <summary>
		/// The one active download, and also the flag read by IsDownloading; it is set in Download
		/// and set back to null only at the end of OnManagerCompleted.
		/// </summary>
		public static DownloadManager Manager { get; private set; }

        public static bool IsDownloading {
            get { return Manager != null; }
        }

        /// <summary>
        /// Starts no download itself; it only picks which popup or alert to show, and hands
        /// storeIds to the popup unchanged.
        /// </summary>
        public static async Task DownloadByStoreIdAsync(string[] storeIds)
        {
            try
            {
                if (App.NeedsRestart)
                {
                    await App.ShowNeedsRestartAlert();
                    return;
                }

                if (IsDownloading)
                {
                    ShowDownloadInProgressAlert();
                    return;
                }

                List<Package> selectedRealmPackages = null;

                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    // Packages without a Files list are dropped, so a store id with no file
                    // information adds nothing to either size below.
                    selectedRealmPackages = realm.All<Package>().ToList().Where(p => p.Files != null && storeIds.Contains(p.StoreId)).ToList();
                }

                // A medium option exists only if at least one file's URL file name contains
                // "medres"; files with an empty URL are skipped.
                bool hasMedResOption = selectedRealmPackages.Any(p => p.Files.Any(f => !string.IsNullOrEmpty(f.Url) && Path.GetFileName(f.Url).Contains("medres")));

                // The high total sums every file of the selected packages, medres files included,
                // and is doubled; e.g. files of 300 MB and 200 MB give 500 MB, shown and checked
                // as 1000 MB.
                long selectedTotalByteSize = selectedRealmPackages.Sum(p => p.Files.Sum(f => f.ByteSize)),
                selectedHighRes = selectedTotalByteSize * 2;
                string selectedHighResReadableSize = selectedHighRes.ToReadableHardDriveSpace();

                // Unlike the high total, this sums only files whose URL file name contains
                // "medres", then doubles it the same way.
                long selectedMedResTotalByteSize = selectedRealmPackages.Sum(p => p.Files.Where(f => !string.IsNullOrEmpty(f.Url) && Path.GetFileName(f.Url).Contains("medres")).Sum(f => f.ByteSize)),
                selectedMedRes = selectedMedResTotalByteSize * 2;
                string selectedMedResReadableSize = selectedMedRes.ToReadableHardDriveSpace();

                // The space checks use the doubled size shown to the user, which covers the
                // download and its extraction.
                bool hasEnoughSpaceForHiRes = DownloadManager.HasEnoughSpaceFor(selectedHighRes);
                bool hasEnoughSpaceForMedRes = DownloadManager.HasEnoughSpaceFor(selectedMedRes);
                string hiResOptionText = $"High resolution images ({selectedHighResReadableSize}) for optimum zooming experience but longer download and installation time.";
                string medResOptionText = $"Medium resolution images ({selectedMedResReadableSize}) for basic zooming experience but faster download and installation time.";

                // High fits: offer both options if a medium set exists, else high only. High does
                // not fit: offer medium alone if it fits and exists. Otherwise show the no-space
                // alert; e.g. 1.2 GB free, 2 GB needed for high and 800 MB for medium gives the
                // medium-only popup.
                if (hasEnoughSpaceForHiRes)
                {
                    if (hasMedResOption)
                    {
                        // The medium text comes before the high text; the other two popups pass
                        // null in place of the option they do not offer.
                        await PopupNavigation.Instance.PushAsync(new DownloadOptionsPopUpView("You have enough space for either of two download options", medResOptionText, hiResOptionText, storeIds));
                    }
                    else {
                        await PopupNavigation.Instance.PushAsync(new DownloadOptionsPopUpView("High resolution images will be downloaded", null, hiResOptionText, storeIds));
                    }
                }
                else if (!hasEnoughSpaceForHiRes && hasEnoughSpaceForMedRes && hasMedResOption)
                {
                    await PopupNavigation.Instance.PushAsync(new DownloadOptionsPopUpView("Medium resolution images will be downloaded", $"The remaining memory on your device only allows to download medium resolution images ({selectedMedResReadableSize}) which are good but only allow for basic zooming. Do you want to continue?", null, storeIds));
                }
                else {
                    await UserDialogs.Instance.AlertAsync("Unfortunately you don’t have enough space available on your device. Please free up internal storage memory or download a smaller package.", "Not enough space available", "OK");
                }
            }
            catch (Exception) { }
        }

        //Creates a download manager and sets all event handlers.
        public static void Download(string[] packageStoreIds = null, bool shouldDownloadHiRes = true)
        {
            // This method is synchronous, so unlike DownloadByStoreIdAsync it posts the restart
            // alert to the main thread instead of awaiting it.
            if (App.NeedsRestart)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await App.ShowNeedsRestartAlert();
                });
                return;
            }

            if (IsDownloading)
            {
                ShowDownloadInProgressAlert();
                return;
            }

            //Start running spinner
            App.ProgressBarVM.Progress += 0.0000000001;

            // packageStoreIds may be null, as when ResumeLastDownload matches no stored package;
            // the manager receives it as is.
            Manager = new DownloadManager(packageStoreIds, shouldDownloadHiRes);

            // Handlers are attached before Start so any event raised during Start reaches them;
            // OnManagerCompleted removes the same three.
            Manager.Started += OnManagerStarted;
            Manager.DownloadPropertyChanged += OnDownloadPropertyChanged;
            Manager.Completed += OnManagerCompleted;

            Manager.Start();
        }

        //Cancels the current download and responds accordingly.
        public static void CancelCurrentDownload()
        {
            // Does nothing when no download exists; Manager is not cleared here, only in
            // OnManagerCompleted.
            Manager?.CancelDownload();
        }

        public static void ResumeLastDownload()
        {
            var lastDownloadAttemptPackages = Settings.LastDownloadAttemptPackages;
            var lastDownloadAttemptDatetime = Settings.LastDownloadAttemptDatetime;

            // Returns silently when offline, when a download is running, or when no attempt was
            // saved.
            if (!ConnectivityHelper.HasValidConnection() || IsDownloading || string.IsNullOrWhiteSpace(lastDownloadAttemptPackages))
                return;

            var possibleLastDownloadAttemptDateTime = DateTime.Parse(lastDownloadAttemptDatetime);

            // A saved update attempt is stored as "update", which becomes empty here, so no store
            // id matches and the resumed download gets null ids.
            lastDownloadAttemptPackages = lastDownloadAttemptPackages.Replace("update", "");

            var possibleStoreIds = new List<string>();

            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                var realmPackages = realm.All<Package>();

                foreach (var package in realmPackages)
                {
                    var storeId = package.StoreId;

                    // The saved value is the store ids joined with no separator, so matching is by
                    // substring; e.g. saved "ABCD" matches store ids "AB" and "CD", and also any
                    // id contained in that text.
                    if (lastDownloadAttemptPackages.Contains(storeId))
                    {
                        possibleStoreIds.Add(storeId);
                    }
                }
            }

            var packageStoreIds = possibleStoreIds.Any() ? possibleStoreIds.ToArray() : null;

            DialogHelper.ShowToast("Attempting to resume last download...", TimeSpan.FromSeconds(3));

            // Runs through ConnectivityHelper with the cellular-data setting and restores the
            // saved resolution choice.
            ConnectivityHelper.Run(() => {
                Download(packageStoreIds, Settings.LastDownloadAttemptIsHiRes);
            }, Settings.AllowDownloadOverCellularData, false, "There is no internet connection available. Please, try again later.");
        }

        //**Private methods**//

        //Displays an alert that prevents users from starting a download before current ends.
        private static void ShowDownloadInProgressAlert()
        {
            // The alert task is not awaited, so callers return at once while the alert is still
            // showing.
            UserDialogs.Instance.AlertAsync("A download is already in progress, please try again after it finishes.", "Download in progress", "OK");
        }

		//Handles any UI for when the download manager starts.
		private static void OnManagerStarted(object sender, EventArgs e)
        {
			// Stored in the current culture's format; ResumeLastDownload reads it back with
			// DateTime.Parse.
			Settings.LastDownloadAttemptDatetime = DateTime.Now.ToString();

			var manager = sender as DownloadManager;

			Settings.LastDownloadAttemptIsHiRes = manager.IsHiResDownload;

			bool downloadingUpdate = manager.IsUpdate;

			// Stays true for the whole update run; OnManagerCompleted resets it on both success
			// and failure.
			App.IsUpdatingDemoPkg = downloadingUpdate;

			string notificationTitle = String.Empty,
				notificationMessage = String.Empty;

			if (downloadingUpdate)
			{
				// Marker that ResumeLastDownload strips before matching store ids.
				Settings.LastDownloadAttemptPackages = "update";

				notificationTitle = "Thumbnail download starting!";
				notificationMessage = "The download of thumbnail images is starting.";
			}
			else
			{
				var pkgIdsArray = manager.PackageStoreIds;

				// The ids of an earlier attempt are replaced by this one's.
				Settings.LastDownloadAttemptPackages = string.Empty;
				// Ids are joined with no separator, which is why ResumeLastDownload matches them
				// by substring.
				foreach (var pkgId in pkgIdsArray)
				{
					Settings.LastDownloadAttemptPackages += pkgId;
				}

                notificationTitle = "Package download starting!";
                notificationMessage = $"The {manager.PackagesName} download is starting.";
			}

			DependencyService.Get<INotificationHelper>().SendLocalNotification(notificationTitle, notificationMessage);

			DialogHelper.ShowToast("Preparing to download...", TimeSpan.FromSeconds(5));
		}

		//Handles any UI for when the download manager completes.
		private static void OnManagerCompleted(object sender, DownloadStatusArgs args)
        {
			var manager = sender as DownloadManager;

            var notificationHelper = DependencyService.Get<INotificationHelper>();

            // Only on success are the installed flags written; the failure branch leaves Realm
            // untouched.
            if (args.IsSuccessful)
            {
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
					if (manager.IsUpdate)
					{
                        // An update run marks the package with primary key "Package-1" as
                        // installed in both resolutions, then starts the purchased-package
                        // download on a background task without awaiting it.
                        var demoPkg = realm.Find<Package>("Package-1");

						realm.Write(() => {
							demoPkg.IsHiResInstalled = demoPkg.IsMedResInstalled = true;
						});

						App.SetNeedUpdateDemoPkg();

						MessagingCenter.Send(new ContentUpdatedMessage(), nameof(ContentUpdatedMessage));

						notificationHelper.SendLocalNotification("Thumbnail download finished!", "The update has finished installing.");

                        Task.Run(async () => {
                            await App.DownloadPurchasedPackages();
                        });

                    }
					else {
						var pkgIdsArray = manager.PackageStoreIds;

						foreach (var storeId in pkgIdsArray)
						{
							var realmPackage = realm.All<Package>().FirstOrDefault(p => p.StoreId.Equals(storeId));

							if (realmPackage != null)
							{
                                realm.Write(() => {
                                    // High is set only on a high-res run whose "hires" files are
                                    // all installed; otherwise medium is set if every "medres"
                                    // file is installed. All is true on an empty set, so a package
                                    // with no "hires" URLs is marked high on any high-res run.
                                    if (args.IsHiResDownload && realmPackage.Files.Where(f => f.Url.Contains("hires")).All(f => f.IsInstalled))
                                    {
                                        realmPackage.IsHiResInstalled = true;
                                    }
                                    else if (realmPackage.Files.Where(f => f.Url.Contains("medres")).All(f => f.IsInstalled))
                                    {
                                        realmPackage.IsMedResInstalled = true;
                                    }
                                 });
							}
						}

						MessagingCenter.Send(new PackageInstalledMessage(), nameof(PackageInstalledMessage));

						notificationHelper.SendLocalNotification("Package download finished!", $"The {manager.PackagesName} has finished installing.");
					}
                }

                Settings.ClearLastDownloadAttempt();
            }
            else {
				var title = string.Empty;
				var message = string.Empty;

                // A generic error keeps the saved attempt for ResumeLastDownload; cancellation and
                // lack of space clear it. An error that is also a space error takes the second
                // branch.
                if (args.IsError && !args.IsNotEnoughSpaceError)
                {
                    title = "Download error!";
                    message = "Something went wrong with the download, please try again later.";
                }
                else {
                    title = args.IsNotEnoughSpaceError ? "Not enough storage space!" : "Download canceled!";
                    message = args.IsNotEnoughSpaceError ? "You do not have enough storage space to download the package." : "Download was canceled by the user.";
                    Settings.ClearLastDownloadAttempt();
                }

                notificationHelper.SendLocalNotification(title, message);
            }

            // This cleanup runs after both success and failure, so IsDownloading turns false and a
            // new download may start.
            App.ProgressBarVM.IsDownloading = false;

            App.IsUpdatingDemoPkg = false;

			// Detaching before Dispose keeps a disposed manager from calling these static handlers
			// again.
			manager.DownloadPropertyChanged -= OnDownloadPropertyChanged;

            manager.Completed -= OnManagerCompleted;

            manager.Started -= OnManagerStarted;

            manager.Dispose();

            Manager = null;
		}

        //Handles how the DownloadManager responds to changes in specific download.
        private static void OnDownloadPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
			// The sender here is a single file, not the manager; other senders are ignored.
			var download = sender as IDownloadFile;

            if (download != null)
            {
                // Progress is counted in deltas: TotalBytesWrittenHistory keeps each URL's last
                // reported count, e.g. 4 MB before and 6 MB now adds 2 MB to the total and stores
                // 6 MB.
                if (e.PropertyName.Equals(nameof(download.TotalBytesWritten)))
                {
					//Add any additional bytes written to total amount.
					var additionalBytes = (long)download.TotalBytesWritten - Manager.TotalBytesWrittenHistory[download.Url];

					Manager.AddToTotalBytesWritten(additionalBytes);

					//Update the TotalBytesWrittenHistory table.
					Manager.TotalBytesWrittenHistory[download.Url] = (long)download.TotalBytesWritten;

                    // Overall fraction across all files, e.g. 30 MB written of 120 MB expected
                    // gives 0.25; adding the difference leaves Progress equal to that fraction.
                    var progress = (double)Manager.TotalBytesWritten / Manager.TotalBytesExpected;

					var oldProgress = App.ProgressBarVM.Progress;

					var difference = progress - oldProgress;

					App.ProgressBarVM.Progress += difference;
                }

                if (e.PropertyName.Equals(nameof(download.Status)))
                {
					// Status work runs on a background task, so extraction does not block the code
					// that raised the event.
					Task.Run(() => {

						// The decoded name drives both the archive extraction and the URL
						// substring lookup of the File record.
						var filename = System.Net.WebUtility.UrlDecode(Path.GetFileName(download.Url));

						var analyticEventProps = new Dictionary<string, string>{
							{"filename", filename },
							{"TotalBytesExpected", download.TotalBytesExpected.ToString() },
							{"TotalBytesWritten", download.TotalBytesWritten.ToString() }
						};

						switch (download.Status)
						{
							case DownloadFileStatus.COMPLETED:

								DialogHelper.ShowToast("Extracting files from archive...");

								try
								{
									//Excatract pkg zip.
									DependencyService.Get<IFileHelper>().ExtractAndDeleteArchive(filename);

									//Update file is installed
									using (var realm = Realm.GetInstance(Constants.RealmConfig))
									{
										var file = realm.All<Models.RealmDB.File>().FirstOrDefault(f => f.Url.Contains(filename));

										if (file != null)
										{
											realm.Write(() => { file.IsInstalled = true; });
										}
									}
								}
								catch (Exception)
								{
									// A failed extraction or database write fails the whole
									// download and skips the analytics event and CompleteDownload.
									Manager.FailDownload();
									return;
								}

                                // Records that the installed files match the currently installed
                                // database version.
                                Settings.InstalledPackageFilesDbVersion = Settings.InstalledDatabaseVersion;

                                Analytics.TrackEvent($"{App.DeviceName}.OnDownloadPropertyChanged:DownloadFileStatus.COMPLETED", analyticEventProps);

								Manager.CompleteDownload(download);
								break;

							case DownloadFileStatus.FAILED:

								Analytics.TrackEvent($"{App.DeviceName}.OnDownloadPropertyChanged:DownloadFileStatus.FAILED", analyticEventProps);
								
								Manager.FailDownload();
								break;
						}
                    });
                }
            }
        }
    }

	/// <summary>
	/// Result handed to the Completed event; OnManagerCompleted reads IsSuccessful false with
	/// IsError false as a cancellation or space failure, never as an error. Unset arguments default
	/// to no error, no space error and a high-res download.
	/// </summary>
	public class DownloadStatusArgs : EventArgs
	{
		public bool IsHiResDownload { get; private set; }
		public bool IsSuccessful { get; private set; }

		public bool IsError { get; private set; }

        public bool IsNotEnoughSpaceError { get; private set; }

        public DownloadStatusArgs(bool successful, bool error = false, bool notEnoughSpaceError = false, bool isHiResDownload = true)
		{
			IsSuccessful = successful;
			IsError = error;
            IsNotEnoughSpaceError = notEnoughSpaceError;
			IsHiResDownload = isHiResDownload;
		}
	}
}
