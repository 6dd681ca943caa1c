/*
 * Android activity that shows the Forms app once the splash screen is done: it initialises Forms
 * against itself and loads the app object kept on MainApplication.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace AnimalsOfCostaRica.Droid
{
    /// <summary>
    /// Declaring screen size and orientation changes as handled keeps rotation from recreating the
    /// activity and reloading the app.
    /// </summary>
    [Activity(Label = "Animals Of Costa Rica", Icon = "@drawable/icon", Theme = "@style/Theme.Splash", LaunchMode = LaunchMode.SingleTop,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The splash activity that Forms was first given has finished.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(((MainApplication)Application).FormsApp);
        }
    }
}
