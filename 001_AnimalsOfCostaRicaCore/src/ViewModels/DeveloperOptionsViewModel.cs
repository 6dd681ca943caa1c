/*
 * Backs the developer options page. The constructor starts LoadDatabases without awaiting it, so
 * Databases stays null and IsUpdatingDatabases is true until the AirTable request ends. Picking an
 * item through OverrideDatabase moves the selection flag and stores the version in Settings and in
 * the database helper. Fody weaves change notification into both classes' auto-properties, so the
 * list and each row's selection update in the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using AnimalsOfCostaRica.Core.Helpers;
using Newtonsoft.Json;
using PropertyChanged;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.ViewModels
{
    /// <summary>
    /// Lists the databases on AirTable; the picked one is downloaded and installed at the next
    /// start while "Override database on next start" is on (App.SetUpDatabase).
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class DeveloperOptionsViewModel
    {
        DatabaseItem _overrideDatabase;

        public bool ShouldOverrideDb
        {
            get => Settings.ShouldOverrideDatabase;
            set => Settings.ShouldOverrideDatabase = value;
        }

        /// <summary>
        /// Null until LoadDatabases has read the list successfully.
        /// </summary>
        public List<DatabaseItem> Databases { get; set; }

        public bool IsUpdatingDatabases { get; set; }

        public DatabaseItem OverrideDatabase
        {
            get => _overrideDatabase;
            set
            {
                // A null value is ignored, so the current pick and its stored version stay as they
                // are.
                if (value == null)
                    return;

                // Clearing the old row's flag keeps at most one row marked as selected.
                if (_overrideDatabase != null)
                    _overrideDatabase.IsSelected = false;

                _overrideDatabase = value;
                value.IsSelected = true;

                // The version is stored so that LoadDatabases can mark the same row again after a
                // restart; the helper gets the file URL and version to install.
                Settings.OverrideDatabaseVersion = value.BaseVersion;
                DependencyService.Get<IDatabaseHelper>().SetDatabaseToUpdateTo(value.Url, value.BaseVersion);
            }
        }

        public DeveloperOptionsViewModel()
        {
            LoadDatabases();
        }

        async void LoadDatabases()
        {
            IsUpdatingDatabases = true;

            try
            {
                using (var client = new HttpClient())
                {
                    // AirTable takes the API key as a Bearer token in the Authorization header.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Constants.AirTableAuthKey);

                    var recordList = JsonConvert.DeserializeObject<MetaDatabaseJsonRecordList>(await client.GetStringAsync(Constants.AirTableMetaDatabaseApiUrl));

                    // Url is null for a record without an attached file, because of the
                    // null-conditional chain; a record is marked selected when its version equals
                    // the stored one.
                    Databases = recordList.records.Select(r => new DatabaseItem
                    {
                        BaseName = r.fields.Base_Name,
                        BaseVersion = r.fields.Base_Version,
                        Url = r.fields.File?.FirstOrDefault()?.url,
                        IsSelected = r.fields.Base_Version == Settings.OverrideDatabaseVersion
                    }).ToList();

                    // The version picked earlier shows as selected without being set again.
                    _overrideDatabase = Databases.FirstOrDefault(d => d.IsSelected);
                }
            }
            catch (Exception)
            {
                // Without a connection the list stays empty.
            }

            // Placed after the catch, so the busy flag is cleared on failure as well as on
            // success.
            IsUpdatingDatabases = false;
        }
    }

    /// <summary>
    /// One row of the database list; since IsSelected notifies, both the old and the new row redraw
    /// when OverrideDatabase changes.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class DatabaseItem
    {
        public string BaseName { get; set; }

        public string BaseVersion { get; set; }

        public bool IsSelected { get; set; }

        public string Url { get; set; }
    }
}
