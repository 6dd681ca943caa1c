/*
 * Android side of the Realm database helper: it places the database in the app's personal files
 * folder and installs the copy bundled in the app's assets. InstallShipped copies the asset to a
 * temporary .part file, moves it over the default path, calls SetFavouritedAndSeenSpecies, then
 * records the shipping version as installed. Any failure is swallowed, and the installed version
 * is left unchanged.
 */
using System;
using System.IO;

using Android.Content;
using Xamarin.Forms;

using System.Linq;

using Xamarin.Forms.Internals;

using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Plugin.DownloadManager.Abstractions;
using Plugin.DownloadManager;

using AnimalsOfCostaRica.Core.Abstracts;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Droid.Helpers;
using AnimalsOfCostaRica.Core;

using Plugin.InAppBilling;
using System.Collections.Generic;

namespace AnimalsOfCostaRica.Droid.Services
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class DatabaseHelper : BaseDatabaseHelper
    {
        Context Context => Android.App.Application.Context;

        public DatabaseHelper()
        {
            DefaultRealmDbFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);//..../files
            DefaultRealmDbFilePath = System.IO.Path.Combine(DefaultRealmDbFolderPath, "default.realm");//..../files/default.realm
        }

        public override void InstallShipped()
        {
            try
            {
                // Lists the asset root; with no bundled default.realm, nothing is copied and the
                // version is not touched.
                if (Context.Assets.List(string.Empty).Contains("default.realm"))
                {
                    // The copy replaces any database already at the default path only once it is
                    // complete, so a failed copy leaves that database whole.
                    var partFilePath = DefaultRealmDbFilePath + ".part";
                    using (var stream = Context.Assets.Open("default.realm"))
                    using (var fs = new FileStream(partFilePath, FileMode.Create, FileAccess.Write))
                    {
                        stream.CopyTo(fs);
                    }
                    // Overwrite is true, so an existing database is replaced in a single move.
                    File.Move(partFilePath, DefaultRealmDbFilePath, true);

                    SetFavouritedAndSeenSpecies();
                    // Set last, so the version only advances after the copy and the species step
                    // have both succeeded.
                    Settings.InstalledDatabaseVersion = Settings.ShippingDatabaseVersion;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
