/*
 * Moves the Realm database through its lifecycle. IsUpdateAvailableAsync asks the remote table for
 * the newest version and stores its address and version in Settings through SetDatabaseToUpdateTo,
 * and DownloadUpdateAsync fetches that address into the pending file. At the next start, HasUpdate
 * and Update swap the pending file in, or ShouldInstallShipped and the subclass's InstallShipped
 * put the shipped copy in place. Versions are compared only by the date Settings derives from
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using AnimalsOfCostaRica.Core.Helpers;
using Newtonsoft.Json;
using Realms;

namespace AnimalsOfCostaRica.Core.Abstracts
{
    /// <summary>
    /// Installs, checks and downloads the Realm database; the platform sets the paths and copies
    /// the shipped file. Nothing here may run from the constructor, because Constants resolves
    /// this helper while it initialises.
    /// </summary>
    public abstract class BaseDatabaseHelper : IDatabaseHelper
    {
        /// <summary>
        /// Set by the platform subclass. Every path here is built from it, and Path.Combine throws
        /// while it is still null.
        /// </summary>
        protected string DefaultRealmDbFolderPath { get; set; }

        protected string DefaultRealmDbFilePath { get; set; }

        /// <summary>
        /// A downloaded database waits here, beside the installed one, until the next start.
        /// </summary>
        string UpdateFilePath => Path.Combine(DefaultRealmDbFolderPath, "update.realm");

        public string GetDefaultRealmFilePath() => DefaultRealmDbFilePath;

        public string GetDefaultRealmFolderPath() => DefaultRealmDbFolderPath;

        public abstract void InstallShipped();

        /// <summary>
        /// True when the installed file is missing, when no version is recorded, or when the
        /// recorded version is dated before the shipped one; an equal date keeps the installed
        /// file.
        /// </summary>
        public bool ShouldInstallShipped()
        {
            var installedVersion = Settings.InstalledDatabaseVersion;

            return !File.Exists(DefaultRealmDbFilePath) || string.IsNullOrEmpty(installedVersion)
                || Settings.GetDateFromVersion(installedVersion) < Settings.GetDateFromVersion(Settings.ShippingDatabaseVersion);
        }

        public async Task<bool> IsUpdateAvailableAsync()
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Constants.AirTableAuthKey);

                    var recordList = JsonConvert.DeserializeObject<MetaDatabaseJsonRecordList>(await client.GetStringAsync(Constants.AirTableProductionDatabaseApiUrl));
                    // Orders the remote versions newest date first; an empty record list gives
                    // null, which the next check treats as no update.
                    var newest = recordList.records.Select(r => r.fields).OrderByDescending(f => Settings.GetDateFromVersion(f.Base_Version)).FirstOrDefault();

                    // Only a strictly newer date counts, so a remote version dated the same as the
                    // installed one returns false.
                    if (newest == null || Settings.GetDateFromVersion(newest.Base_Version) <= Settings.GetDateFromVersion(Settings.InstalledDatabaseVersion))
                        return false;

                    SetDatabaseToUpdateTo(newest.File[0].url, newest.Base_Version);
                    return true;
                }
            }
            catch (Exception)
            {
                // No connection or an unexpected answer counts as no update.
                return false;
            }
        }

        public bool HasUpdate() => File.Exists(UpdateFilePath) && !string.IsNullOrEmpty(Settings.UpdateDatabaseVersion);

        public void Update()
        {
            // The copy overwrites the installed database first. The favourite and seen flags are
            // then set again from the ids kept in Settings, and the version is recorded before the
            // pending file is removed.
            File.Copy(UpdateFilePath, DefaultRealmDbFilePath, true);
            SetFavouritedAndSeenSpecies();
            Settings.InstalledDatabaseVersion = Settings.UpdateDatabaseVersion;
            File.Delete(UpdateFilePath);
        }

        public async Task<bool> DownloadUpdateAsync(CancellationToken token)
        {
            // The file gets its final name only when complete, so HasUpdate never sees a part.
            var partFilePath = UpdateFilePath + ".part";

            try
            {
                // ResponseHeadersRead returns once the headers arrive, so the body is streamed to
                // disk rather than held in memory; the token cancels both the request and the
                // copy.
                using (var client = new HttpClient())
                using (var response = await client.GetAsync(Settings.UpdateDatabaseApiAddress, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    response.EnsureSuccessStatusCode();

                    using (var stream = await response.Content.ReadAsStreamAsync())
                    using (var fs = new FileStream(partFilePath, FileMode.Create, FileAccess.Write))
                    {
                        await stream.CopyToAsync(fs, 81920, token);
                    }
                }

                File.Move(partFilePath, UpdateFilePath, true);
                return true;
            }
            catch (Exception)
            {
                // Any failure, cancellation included, leaves no partial file behind; File.Delete
                // does nothing if the file was never created.
                File.Delete(partFilePath);
                return false;
            }
        }

        public void SetDatabaseToUpdateTo(string url, string version)
        {
            // A file already downloaded belongs to the version it was downloaded for.
            if (!version.Equals(Settings.UpdateDatabaseVersion))
                File.Delete(UpdateFilePath);

            // DownloadUpdateAsync reads this address, so it fetches whichever version was recorded
            // last.
            Settings.UpdateDatabaseApiAddress = url;
            Settings.UpdateDatabaseVersion = version;
        }

        /// <summary>
        /// Runs in one write transaction. A null id list counts as empty, ids with no matching
        /// species are skipped, and flags are only set, never cleared.
        /// </summary>
        public void SetFavouritedAndSeenSpecies()
        {
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                realm.Write(() =>
                {
                    foreach (var species in (Settings.FavouriteSpeciesIds ?? new string[0]).Select(id => realm.Find<Species>(id)).Where(s => s != null))
                        species.IsFavourite = true;

                    foreach (var species in (Settings.SeenSpeciesIds ?? new string[0]).Select(id => realm.Find<Species>(id)).Where(s => s != null))
                        species.HasSeen = true;
                });
            }
        }
    }
}
