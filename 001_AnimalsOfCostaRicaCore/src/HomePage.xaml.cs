/*
 * Runs the home screen: each time the page appears it counts the launch, makes sure the shared
 * main navigation page exists, then runs one startup task. That task is a restart alert, a forced
 * re-download of purchased packages, a database update followed by a purchase prompt, or a choice
 * between downloading packages and prompting. Most buttons replace the application's root page
 * with a new navigation page around the chosen page. The main page is instead built once and
 * reused through App.Main.
 */
using AnimalsOfCostaRica.Core.Helpers;
using Realms;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The branches are checked in order and only the first that applies runs, so a pending
        /// restart suppresses every download and prompt.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Incremented before any branch runs, so ShowPurchaseEncouragementAsync tests this
            // launch's count.
            Settings.LaunchNumber++;

            InitMainPageIfNull();

            if (App.NeedsRestart)
            {
                await App.ShowNeedsRestartAlert();
            }
            else if (Settings.ShouldOverrideDatabase)
            {
                await App.DownloadPurchasedPackages();
            }
            else if (await DependencyService.Get<IDatabaseHelper>().IsUpdateAvailableAsync())
            {
                await App.DownloadDatabaseUpdateAsync();
                await ShowPurchaseEncouragementAsync();
            }
            else
            {
                await ShowPurchaseEncouragementOrDownloadPackagesAsync();
            }
        }

        /// <summary>
        /// Returning true consumes the back press, so back navigation cannot leave the home page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        private void OpenHelpPage(object sender, EventArgs e)
        {

        }

        private void OpenMainPage(object sender, EventArgs e)
        {
            ShowMainPage();
        }

        private void OpenCostaRicaPage(object sender, EventArgs e)
        {
            Application.Current.MainPage = new MyNavigationPage(new CostaRicaPage())
            {
                BarTextColor = Color.White,
                BarBackgroundColor = Colors.NavigationBar
            };
        }

        private void OpenLiteraturePage(object sender, EventArgs e)
        {
            Application.Current.MainPage = new MyNavigationPage(new LiteraturePage())
            {
                BarTextColor = Color.White,
                BarBackgroundColor = Colors.NavigationBar
            };
        }

        private void OpenLinksPage(object sender, EventArgs e)
        {
        }

        private void OpenInformationPage(object sender, EventArgs e)
        {
            Application.Current.MainPage = new MyNavigationPage(new AboutPage(true))
            {
                BarTextColor = Color.White,
                BarBackgroundColor = Colors.NavigationBar
            };
        }

        /// <summary>
        /// Built lazily and kept in App.Main, so later visits reuse the same navigation page
        /// instead of a new one.
        /// </summary>
        private static void InitMainPageIfNull()
        {
            if (App.Main == null)
            {
                App.Main = new MyNavigationPage(new MainPage())
                {
                    BarTextColor = Color.White,
                    BarBackgroundColor = Colors.NavigationBar
                };
            }
        }

        private static void ShowMainPage()
        {
            InitMainPageIfNull();
            Application.Current.MainPage = App.Main;
        }

        private async Task ShowPurchaseEncouragementOrDownloadPackagesAsync()
        {
            // A null result is treated the same as an empty purchase list.
            var purchases = await InAppPurchaseHelper.GetPurchasesFromCacheAsync(false);
            //if there is a new demo package, we want to load it first and then announce Purchases
            if (App.NeedUpdateDemoPkg
                || (purchases != null && purchases.Any()))
            {
                await App.DownloadPurchasedPackages();
            }
            //otherwise show upgrade alert
            else
            {
                await ShowPurchaseEncouragementAsync();
            }
        }

        private async Task ShowPurchaseEncouragementAsync()
        {
            // The realm is disposed before the modal push; it is needed only for the ownership
            // check.
            using (Realm realm = Realm.GetInstance(Constants.RealmConfig))
            {
                //show every second time only
                if (Settings.LaunchNumber % 2 == 0 || !ConnectivityHelper.IsConnected
                    || realm.All<Package>().Where(p => p.IsOwned).Any(p => p.Id.Equals("Package-1")))
                {
                    return;
                }
            }
            await Navigation.PushModalAsync(new PurchaseEncouragement());
        }
    }
}
