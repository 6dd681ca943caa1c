/*
 * Launcher activity that shows a splash layout, starts the app's libraries, builds the shared
 * Forms app object and at once hands over to MainActivity. Library setup runs in OnCreate. In
 * OnResume the app state is prepared, MainActivity is started and the splash finishes itself, with
 * animations off so the switch is not seen. So Forms.Init always runs before Core.App is built.
 */
using System;
using Microsoft.AppCenter;
using Plugin.CurrentActivity;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using AnimalsOfCostaRica.Core;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Xamarin.Forms.Platform.Android;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve(AllMembers = true)]
    [Activity(Label = "Animals Of Costa Rica", Icon = "@drawable/icon", RoundIcon="@mipmap/round_icon", Theme = "@style/Theme.Splash", MainLauncher = true)]
    public class SplashActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.App_Splash_Screen);
            SetUpLibs(savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SetUpXFApp();

            var intent = new Intent(ApplicationContext, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.NoAnimation);
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
            // Zero for both transitions removes the default animation between the two activities.
            OverridePendingTransition(0, 0);
            // Finishing takes the splash off the back stack, so Back does not return to it.
            Finish();
        }

        void SetUpLibs(Bundle bundle)
        {
            AppCenter.Start("YOUR_APP_CENTER_SECRET",
                typeof(Analytics), typeof(Crashes));

            CrossCurrentActivity.Current.Init(this, bundle);
            // Set right away so the current activity is known before any activity lifecycle
            // callback reports it.
            CrossCurrentActivity.Current.Activity = this;

            UserDialogs.Init(this);
            Xamarin.Essentials.Platform.Init(this, bundle);
            // Forms flags only take effect when set before Forms.Init.
            Forms.SetFlags("IndicatorView_Experimental");
            Forms.Init(this, bundle);
        }

        void SetUpXFApp()
        {
            // Emulator system images usually contain "generic" in the build fingerprint.
            App.IsEmulator = Build.Fingerprint.Contains("generic");
            App.SetUpDatabase();
            App.RemoveOldThumbnails();
            MainApplication.SetScreenDimensions();
            MainApplication.SetDownloadFilePath();

            ((MainApplication)Application).FormsApp = new Core.App();
        }
    }
}
