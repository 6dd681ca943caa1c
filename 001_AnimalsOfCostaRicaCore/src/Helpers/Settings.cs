using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Helpers
{
    public static class Settings
    {
        const string currentDataLanguage = "currentDataLanguage";
        const string fullVersionThumbnails = "fullVersionThumbnails";
        const string allowDownloadOverCellularData = "allowDownloadOverCellularData";
        const string updateDatabaseApiAddress = "updateDatabaseApiAddress";
        const string airTableApiAddress = "AirTableApiAddress";

        /// <summary>
        /// Indicates what is the last version of the database which has been distributed with a
        /// fresh installation of the app.
        /// </summary>
        public const string ShippingDatabaseVersion = "2020-05-27.r36"; // NOTE: remember to update this value upon every new database release!!

        /// <summary>
        /// Indicates which version of DB files are currently installed on the device.
        /// This variable might be updated right after extracting a new .7z package for both DB and media files.
        /// In addition, the .zip files which have been extracted are tracked inside of this setting.
        /// </summary>
        const string installedDatabaseVersion = "installedDatabaseVersion";

        /// <summary>
        /// Indicates which version of the database is currently being downloaded.
        /// </summary>
        const string updateDatabaseVersion = "updateDatabaseVersion";
        const string currentAppVersion = "currentAppVersion";
        const string launchNumber = "launchNumber";
        const string filterListingHasDetails = "filterListingHasDetails";
        const string searchListingHasDetails = "searchListingHasDetails";
        const string INSTALLED_PACKAGE_FILES = "INSTALLED_PACKAGE_FILES";
        const string INSTALLED_PACKAGE_FILES_DB_VERSION = "INSTALLED_PACKAGE_FILES_DB_VERSION";
        const string LAST_DOWNLOAD_ATTEMPT_DATETIME = "LAST_DOWNLOAD_ATTEMPT_DATETIME";
        const string LAST_DOWNLOAD_ATTEMPT_PACKAGES = "LAST_DOWNLOAD_ATTEMPT_PACKAGES";

        const string SHOULD_USE_REMOVABLE_STORAGE = "SHOULD_USE_REMOVABLE_STORAGE";
        const string DEFAULT_DOWNLOAD_PATH = "DEFAULT_DOWNLOAD_PATH";
        const string REMOVABLE_STORAGE_DOWNLOAD_PATH = "REMOVABLE_STORAGE_DOWNLOAD_PATH";
        /// <summary>
        /// The key names one specific launch; a new key is needed for any later first-run check,
        /// since this one stays false once set.
        /// </summary>
        const string FIRST_RUN_V1108 = "FIRST_RUN_V1108";

        public static string CurrentDataLanguage
        {
            get => Preferences.Get(currentDataLanguage, "English");
            set => Preferences.Set(currentDataLanguage, value);
        }

        public static bool FullVersionThumbnails
        {
            get => Preferences.Get(fullVersionThumbnails, true);
            set => Preferences.Set(fullVersionThumbnails, value);
        }

        public static bool AllowDownloadOverCellularData
        {
            get => Preferences.Get(allowDownloadOverCellularData, false);
            set => Preferences.Set(allowDownloadOverCellularData, value);
        }

        public static string UpdateDatabaseApiAddress
        {
            get => Preferences.Get(updateDatabaseApiAddress, string.Empty);
            set => Preferences.Set(updateDatabaseApiAddress, value);
        }

        /// <summary>
        /// Scheme and host that Constants builds the AirTable URLs from.
        /// </summary>
        public static string AirTableApiAddress
        {
            get => Preferences.Get(airTableApiAddress, "https://api.airtable.com");
            set => Preferences.Set(airTableApiAddress, value);
        }

        public static string InstalledDatabaseVersion
        {
            get => Preferences.Get(installedDatabaseVersion, string.Empty);
            set => Preferences.Set(installedDatabaseVersion, value);
        }

        public static string UpdateDatabaseVersion
        {
            get => Preferences.Get(updateDatabaseVersion, string.Empty);
            set => Preferences.Set(updateDatabaseVersion, value);
        }

        public static string CurrentAppVersion
        {
            // The default comes from the platform service on every read while no value is stored,
            // so a fresh install reports the running app version.
            get => Preferences.Get(currentAppVersion, DependencyService.Get<IInformationHelper>().AppVersion);
            set => Preferences.Set(currentAppVersion, value);
        }

        public static int LaunchNumber
        {
            get => Preferences.Get(launchNumber, 0);
            set => Preferences.Set(launchNumber, value);
        }

        public static bool FilterListingHasDetails
        {
            get => Preferences.Get(filterListingHasDetails, false);
            set => Preferences.Set(filterListingHasDetails, value);
        }
        public static bool SearchListingHasDetails
        {
            get => Preferences.Get(searchListingHasDetails, false);
            set => Preferences.Set(searchListingHasDetails, value);
        }

        /// <summary>
        /// String of .zip (para.zip, media.zip, etc.) filenames which have been downloaded and that
        /// hve already been installed on the device.
        /// </summary>
        public static string InstalledPackageFiles
        {
            get => Preferences.Get(INSTALLED_PACKAGE_FILES, string.Empty);
            set => Preferences.Set(INSTALLED_PACKAGE_FILES, value);
        }

        /// <summary>
        /// Converts InstalledPackageFiles string, which is a concatenation of filenames (from external
        /// download sources) into an array of filename strings.
        /// </summary>
        /// <returns>The installed package files array.</returns>
        public static string[] GetInstalledPackageFilesArray()
        {
            var installedPackageFileList = new List<string>();

            string zipFile = ".zip";

            string installedPackageFiles = InstalledPackageFiles;

            // An empty setting gives an empty array. Only an exactly empty remainder ends the
            // loop, so trailing whitespace would be sliced as a further entry.
            while (installedPackageFiles != string.Empty)
            {
                int indexOfZip = installedPackageFiles.IndexOf(zipFile, StringComparison.OrdinalIgnoreCase);

                // Each name must end in ".zip" (any case): the slice runs through the first ".zip"
                // found. Example: "para.zipmedia.zip" yields "para.zip", then "media.zip". If
                // ".zip" is absent, the rest is taken as the last name.
                string file = indexOfZip < 0 ? installedPackageFiles : installedPackageFiles.Substring(0, indexOfZip + zipFile.Length);

                // A duplicate name appears only once in the result.
                if (!installedPackageFileList.Contains(file))
                    installedPackageFileList.Add(file);

                // Only the slice is removed, so a name that also occurs inside a later name leaves
                // that later name whole. Each pass removes at least one character, so the loop ends.
                installedPackageFiles = installedPackageFiles.Substring(file.Length);
            }

            return installedPackageFileList.ToArray();
        }

        /// <summary>
        /// A Database version of the DB files listed under InstalledPackageFiles
        /// </summary>
        public static string InstalledPackageFilesDbVersion
        {
            get => Preferences.Get(INSTALLED_PACKAGE_FILES_DB_VERSION, string.Empty);
            set => Preferences.Set(INSTALLED_PACKAGE_FILES_DB_VERSION, value);
        }


        /// <summary>
        /// Sets all package download related variables to empty value
        /// </summary>
        public static void ClearLastDownloadAttempt()
        {
            LastDownloadAttemptDatetime = string.Empty;
            LastDownloadAttemptPackages = string.Empty;
            // Reset to true, the same value the getter returns when nothing is stored, so a
            // cleared attempt reads the same as one never made.
            LastDownloadAttemptIsHiRes = true;
        }

        /// <summary>
        /// Records the last time a download was being attempted.
        /// This variable gets updated when the download is being triggered,
        /// not when a download is completed.
        /// </summary>
        public static string LastDownloadAttemptDatetime
        {
            get => Preferences.Get(LAST_DOWNLOAD_ATTEMPT_DATETIME, string.Empty);
            set => Preferences.Set(LAST_DOWNLOAD_ATTEMPT_DATETIME, value);
        }

        /// <summary>
        /// Records the packages that were being downloaded during the last download attempt.
        /// </summary>
        public static string LastDownloadAttemptPackages
        {
            get => Preferences.Get(LAST_DOWNLOAD_ATTEMPT_PACKAGES, string.Empty);
            set => Preferences.Set(LAST_DOWNLOAD_ATTEMPT_PACKAGES, value);
        }

        /// <summary>
        /// Records whether the last triggered download was a download or a hi-resolution download.
        /// </summary>
        public static bool LastDownloadAttemptIsHiRes
        {
            // The key is a literal rather than a constant; renaming it would lose the value
            // already stored on existing installs.
            get => Preferences.Get("LastDownloadAttemptIsHiRes", true);
            set => Preferences.Set("LastDownloadAttemptIsHiRes", value);
        }

        public static DateTime GetDateFromVersion(string databaseVersion)
        {
            // Only the first ten characters are parsed, so a version such as "2020-05-27.r36"
            // gives 27 May 2020 and its ".r36" suffix is ignored. A string shorter than ten
            // characters, or with a different date layout, throws instead of returning a default.
            return DateTime.ParseExact(
                s: databaseVersion.Substring(0, "yyyy-MM-dd".Length),
                format: "yyyy-MM-dd",
                provider: System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Read once when the class is first used. After that the getter returns this cached array,
        /// so changes made to the preference store directly are not seen until the app restarts.
        /// </summary>
        static string[] _favouriteSpeciesIds = PrefStringToArray(nameof(FavouriteSpeciesIds));
        public static string[] FavouriteSpeciesIds
        {
            get => _favouriteSpeciesIds;
            set
            {
                _favouriteSpeciesIds = value;
                // The field is updated even if serialising fails or the value is null. In those
                // cases the stored preference keeps its old value and will be read back on the
                // next launch.
                ArrayToPrefString(nameof(FavouriteSpeciesIds), value);
            }
        }

        static string[] _seenSpeciesIds = PrefStringToArray(nameof(SeenSpeciesIds));
        public static string[] SeenSpeciesIds
        {
            get => _seenSpeciesIds;
            set
            {
                _seenSpeciesIds = value;
                ArrayToPrefString(nameof(SeenSpeciesIds), value);
            }
        }

        static string[] PrefStringToArray(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                return new string[0];

            var text = Preferences.Get(key, string.Empty);

            // "[]" is checked here so the common empty case skips the JSON parser.
            if (string.IsNullOrWhiteSpace(text) || text.Equals("[]"))
                return new string[0];

            try
            {
                // Stored JSON "null" deserialises to a null array, so callers can get null here as
                // well as an empty array.
                return JsonConvert.DeserializeObject<string[]>(text);
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Returns the serialised text, or an empty string when nothing was stored. The property
        /// setters ignore the result.
        /// </summary>
        static string ArrayToPrefString(string key, string[] array)
        {
            if (string.IsNullOrWhiteSpace(key) || array == null)
                return string.Empty;

            string text;

            try
            {
                text = JsonConvert.SerializeObject(array);
            }
            catch (Exception)
            {
                return string.Empty;
            }

            Preferences.Set(key, text);
            return text;
        }

        /// <summary>
        /// Like the other cached flags below, this is read once at class load. The setter writes
        /// only when the value changes, so setting the same value again leaves the store untouched.
        /// </summary>
        static bool _isDeveloper = Preferences.Get(nameof(IsDeveloper), false);

        public static bool IsDeveloper
        {
            get => _isDeveloper;
            set
            {
                if (value == _isDeveloper)
                    return;
                
                _isDeveloper = value;
                Preferences.Set(nameof(IsDeveloper), value);
            }
        }

        static bool _shouldRemoveOldThumbs = Preferences.Get(nameof(ShouldRemoveOldThumbs), false);

        public static bool ShouldRemoveOldThumbs
        {
            get => _shouldRemoveOldThumbs;
            set
            {
                if (value == _shouldRemoveOldThumbs)
                    return;

                _shouldRemoveOldThumbs = value;
                Preferences.Set(nameof(ShouldRemoveOldThumbs), value);
            }
        }

        static bool _shouldOverrideDatabase = Preferences.Get(nameof(ShouldOverrideDatabase), false);
        
        public static bool ShouldOverrideDatabase
        {
            get => _shouldOverrideDatabase;
            set
            {
                if (value == _shouldOverrideDatabase)
                    return;

                _shouldOverrideDatabase = value;
                Preferences.Set(nameof(ShouldOverrideDatabase), value);
            }
        }

        static string _overrideDatabaseVersion = Preferences.Get(nameof(OverrideDatabaseVersion), string.Empty);
        
        public static string OverrideDatabaseVersion
        {
            get => _overrideDatabaseVersion;
            set
            {
                // A null value throws here, because Equals is called on the new value.
                if (value.Equals(_overrideDatabaseVersion))
                    return;

                _overrideDatabaseVersion = value;
                Preferences.Set(nameof(OverrideDatabaseVersion), value);
            }
        }

        public static bool ShouldUseRemovableStorage
        {
            get => Preferences.Get(SHOULD_USE_REMOVABLE_STORAGE, false);
            set => Preferences.Set(SHOULD_USE_REMOVABLE_STORAGE, value);
        }

        public static string DefaultDownloadPath
        {
            get => Preferences.Get(DEFAULT_DOWNLOAD_PATH, string.Empty);
            set => Preferences.Set(DEFAULT_DOWNLOAD_PATH, value);
        }

        public static string RemovableStorageDownloadPath
        {
            get => Preferences.Get(REMOVABLE_STORAGE_DOWNLOAD_PATH, string.Empty);
            set => Preferences.Set(REMOVABLE_STORAGE_DOWNLOAD_PATH, value);
        }

        public static bool FirstRunV1108
        {
            get => Preferences.Get(FIRST_RUN_V1108, true);
            set => Preferences.Set(FIRST_RUN_V1108, value);
        }
    }
}
