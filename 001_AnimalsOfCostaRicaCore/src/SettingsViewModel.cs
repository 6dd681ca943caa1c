/*
 * Backs a settings screen in which each setting property mirrors a value in Helpers.Settings,
 * writing through on change and ignoring sets to the current value. The update button's enabled
 * flag and label are recomputed by RefreshUpdateButton from connectivity, App's demo-package flags
 * and download progress. StartUpdate starts the download through ConnectivityHelper, and
 * OnProgressChanged rewrites the label while App.ProgressBarVM reports a download. On Android the
 * constructor fetches IInformationHelper through DependencyService and reconciles the
 * removable-storage preference before the first refresh. Change notifications are supplied by the
 * PropertyChanged weaving attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using AnimalsOfCostaRica.Core.Annotations;
using AnimalsOfCostaRica.Core.Helpers;
using PropertyChanged;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    [AddINotifyPropertyChangedInterface]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class SettingsViewModel : INotifyPropertyChanged
    {
        private const string CHECKING = "Checking...";
        private const string NO_UPDATE = "No Update";
        private const string UPDATE = "Update";
        private const string UPDATING = "Updating...";

        private readonly IInformationHelper InformationHelper;

        /// <summary>
        /// Counts progress events so the label is rewritten only on every 100th one; reset to zero
        /// when a download starts or ends.
        /// </summary>
        private long updateCounter;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsDeveloper => GetIsDeveloper();
        
        public bool CanUpdate { get; set; }

        /// <summary>
        /// Backing fields are seeded from Helpers.Settings when the instance is created, so the
        /// getters never reread the stored settings.
        /// </summary>
        string currentDataLanguage = Helpers.Settings.CurrentDataLanguage;

        bool fullVersionThumbnails = Helpers.Settings.FullVersionThumbnails;
        
        bool downloadOverCellularData = Helpers.Settings.AllowDownloadOverCellularData;
        
        /// <summary>
        /// SelectCurrentDataLanguage indexes this list by position, so index 0 gives "English" and
        /// 3 gives "Spanish"; any index outside 0 to 3 throws.
        /// </summary>
        readonly List<string> dataLanguages = new List<string>
        {
            "English",
            "French",
            "German",
            "Spanish"
        };

        /// <summary>
        /// While the label still reads CHECKING, StartUpdate does nothing even if CanUpdate is
        /// true.
        /// </summary>
        public string UpdateButtonText { get; set; } = CHECKING;

        public string CurrentDataLanguage
        {
            get => currentDataLanguage;
            set
            {
                if (currentDataLanguage == value) return;
                // The chained assignment stores the value in persistent settings and in the
                // backing field in one statement.
                currentDataLanguage = Helpers.Settings.CurrentDataLanguage = value;
            }
        }

        public bool FullVersionThumbnails
        {
            get => fullVersionThumbnails;
            set
            {
                if (fullVersionThumbnails == value) return;
                fullVersionThumbnails = Helpers.Settings.FullVersionThumbnails = value;
            }
        }

        public bool DownloadOverCellularData
        {
            get => downloadOverCellularData;
            set
            {
                if (downloadOverCellularData == value) return;
                downloadOverCellularData = Helpers.Settings.AllowDownloadOverCellularData = value;

                // Allowing or forbidding cellular data changes what CanDownload accepts as a
                // connection, so the button state is recomputed.
                RefreshUpdateButton();
            }
        }

        bool _shouldUseRemovableStorage;

        /// <summary>
        /// On platforms other than Android, InformationHelper stays null, so this is false.
        /// </summary>
        public bool IsRemovableStorageAvailable => InformationHelper != null && InformationHelper.IsRemovableStorageAvailable;

        public bool ShouldUseRemovableStorage
        {
            get => _shouldUseRemovableStorage;
            set
            {
                if (_shouldUseRemovableStorage == value) return;
                // The setter never assigns value directly; it flips the current flag, which yields
                // the requested value only because the equality check above has ruled out a no-op.
                // When storage is unavailable, the set is silently ignored.
                if (IsRemovableStorageAvailable) ToggleRemovableStorage();
            }
        }

        public SettingsViewModel()
        {
            if (Device.RuntimePlatform.Equals(Device.Android))
            {
                InformationHelper = DependencyService.Get<IInformationHelper>();
                // Must run after InformationHelper is assigned, because availability is read
                // through it.
                _shouldUseRemovableStorage = GetShouldUseRemovableStorage();
            }

            RefreshUpdateButton();
        }

        bool GetIsDeveloper() => Helpers.Settings.IsDeveloper;

        bool GetShouldUseRemovableStorage()
        {
            // A stored true is kept only while removable storage is present; otherwise the
            // persisted preference is overwritten with false.
            if (InformationHelper != null && IsRemovableStorageAvailable && Helpers.Settings.ShouldUseRemovableStorage)
                return true;

            Helpers.Settings.ShouldUseRemovableStorage = false;

            return false;
        }

        void ToggleRemovableStorage()
        {
            if (Device.RuntimePlatform.Equals(Device.Android))
                Helpers.Settings.ShouldUseRemovableStorage = _shouldUseRemovableStorage = !_shouldUseRemovableStorage;
        }

        /// <summary>
        /// While downloading, the label is updated only on calls 100, 200 and so on; once
        /// App.ProgressBarVM stops reporting a download, the button is disabled and shows
        /// NO_UPDATE.
        /// </summary>
        public void OnProgressChanged(System.Object sender, System.EventArgs e)
        {
            if(App.ProgressBarVM.IsDownloading)
            {

                ++updateCounter;
                if(updateCounter % 100 == 0)
                {
                    UpdateButtonText = GetDownloadProgress();
                }
            }
            else
            {
                UpdateButtonText = NO_UPDATE;
                CanUpdate = false;
                updateCounter = 0;
            }
        }

        ICommand pickerSelectCommand;

        public ICommand PickerSelectCommand
        {
            get
            {
                // Commands are created on first access and then cached for later bindings.
                return pickerSelectCommand ?? (pickerSelectCommand = new Command<int>(SelectCurrentDataLanguage));
            }
        }

        ICommand updateCommand;

        public ICommand UpdateCommand
        {
            get
            {
                return updateCommand ?? (updateCommand = new Command(StartUpdate));
            }
        }

        void SelectCurrentDataLanguage(int index)
        {
            CurrentDataLanguage = dataLanguages[index];
        }

        void StartUpdate()
        {
            const string noConnection = "There is no internet connection available. Please, try again later.";

            // Ignores taps while the button is disabled or the initial CHECKING label is still
            // shown.
            if (CanUpdate && !UpdateButtonText.Equals(CHECKING))
            {
                // Disabling the button and showing UPDATING first keeps repeated taps from
                // starting a second download.
                updateCounter = 0;
                CanUpdate = false;
                UpdateButtonText = UPDATING;

                // The download runs under the cellular preference, and ConnectivityHelper is asked
                // to alert with noConnection when it cannot run.
                ConnectivityHelper.Run(() =>
                {
                    DownloadHelper.Download();
                },
                DownloadOverCellularData,
                shouldAlert: true, message: noConnection);

                // If nothing is downloading after the call, for example because no connection was
                // found, the button is restored from the current state instead of staying on
                // UPDATING.
                if (!DownloadHelper.IsDownloading)
                    RefreshUpdateButton();
            }
        }

        public void RefreshUpdateButton()
        {



            bool haveConnection = CanDownload();


            bool shouldUpdate = App.NeedUpdateDemoPkg;
            // Example: with Wi-Fi only and no Wi-Fi, haveConnection is false, so CanUpdate is
            // false even when an update is needed.
            CanUpdate = haveConnection && shouldUpdate && !App.IsUpdatingDemoPkg;

            // During an update the label shows progress; otherwise it shows UPDATE or NO_UPDATE
            // depending on App.NeedUpdateDemoPkg.
            UpdateButtonText = !App.IsUpdatingDemoPkg ? (shouldUpdate ? UPDATE : NO_UPDATE) : GetDownloadProgress();
        }

        private string GetDownloadProgress()
        {
            string progress = "100%";

            // The format scales by 100 and keeps up to two decimals, so 0.123456 gives "12.35%";
            // values above 0.99, such as 0.995, show "100%".
            if(App.ProgressBarVM.Progress <= 0.99)
            {
                progress = App.ProgressBarVM.Progress.ToString("#0.##%", CultureInfo.InvariantCulture);
            }

            return progress;
        }

        bool CanDownload()
        {
            // With cellular data allowed, any connection counts; otherwise only Wi-Fi does.
            if (DownloadOverCellularData)
                return ConnectivityHelper.IsConnected;

            return ConnectivityHelper.IsWifiConnected;

        }


    }
}
