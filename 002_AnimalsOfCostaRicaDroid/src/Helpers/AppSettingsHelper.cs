/*
 * Opens the system's details screen for this app, where the user can change its permissions, by
 * sending an intent aimed at the app's own package.
 */
using System;
using Android.App;
using Android.Content;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using AnimalsOfCostaRica.Core.Interfaces;

namespace AnimalsOfCostaRica.Droid.Helpers
{
    public class AppSettingsHelper : IAppSettingsHelper
    {
        public void OpenAppSettings()
        {
            var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
            // Android throws if an activity is started from the application context, not an
            // activity, without the new-task flag.
            intent.AddFlags(ActivityFlags.NewTask);

            var uri = Android.Net.Uri.FromParts("package", Application.Context.PackageName, null);
            intent.SetData(uri);

            Application.Context.StartActivity(intent);
        }
    }
}
