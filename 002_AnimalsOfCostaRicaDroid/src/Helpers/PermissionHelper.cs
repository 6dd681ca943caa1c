/*
 * Asks Android whether the app should explain why it needs external storage write access before
 * asking for it again.
 */
using Android.Support.V4.App;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Interfaces;

namespace AnimalsOfCostaRica.Droid.Helpers
{
    public class PermissionHelper : IPermissionHelper
    {
        public bool ShouldShowRationaleForStorageWrite()
        {
            return ShouldShowRationale("android.permission.WRITE_EXTERNAL_STORAGE");
        }

        bool ShouldShowRationale(string permission)
        {
            // Needs CrossCurrentActivity to hold a live activity; Android returns false if the
            // permission was never requested or was denied with don't ask again.
            return ActivityCompat.ShouldShowRequestPermissionRationale(CrossCurrentActivity.Current.Activity, permission);
        }
    }
}
