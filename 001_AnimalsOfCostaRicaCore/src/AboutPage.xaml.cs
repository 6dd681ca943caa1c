/*
 * An about page that switches among four content sections using tab-like buttons, disabling the
 * button of the section shown and enabling the other three. Each section view is built on a
 * background task under a loading dialog and then placed on the main thread. When opened from
 * home, the back button returns to the home page instead. Tapping a logo five times turns on a
 * developer setting.
 */
using System;
using System.Threading.Tasks;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        readonly bool _fromHome;
        int _counter;
        public AboutPage(bool fromHome = false)
        {
            InitializeComponent();
            _fromHome = fromHome;

            // Shows the Main section as soon as the page is built; the null sender and args are
            // unused by the handler.
            OnMainNavButtonClicked(null, null);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A fresh view model, given the from-home flag, is set each time the page appears.
            BindingContext = new AboutViewModel(_fromHome);
        }

        protected override bool OnBackButtonPressed()
        {
            if (_fromHome)
            {
                // Replaces the root page rather than popping, and returning true stops the default
                // back handling.
                App.Current.MainPage = App.Home;

                return true;
            }

            return base.OnBackButtonPressed();
        }

        void AcrLogoTapped(object sender, EventArgs e)
        {
            if (Settings.IsDeveloper)
                return;

            // The count is never reset, so taps add up over the page's lifetime; the fifth tap
            // (counter 5) enables the setting, and later taps return early.
            _counter++;
            if (_counter < 5)
                return;

            Settings.IsDeveloper = true;
            DialogHelper.ShowToast("Developer Options enabled!");
        }

        void OnMainNavButtonClicked(object sender, EventArgs e)
        {
            MainNavButton.IsEnabled = false;
            MainAuthorsNavButton.IsEnabled = CoAuthorsNavButton.IsEnabled = ContributorsNavButton.IsEnabled = true;

            LoadContent(AboutContent.Main);
        }

        void OnMainAuthorsNavButtonClicked(object sender, EventArgs e)
        {
            MainAuthorsNavButton.IsEnabled = false;
            MainNavButton.IsEnabled = CoAuthorsNavButton.IsEnabled = ContributorsNavButton.IsEnabled = true;

            LoadContent(AboutContent.MainAuthors);
        }

        void OnCoAuthorsNavButtonClicked(object sender, EventArgs e)
        {
            CoAuthorsNavButton.IsEnabled = false;
            MainAuthorsNavButton.IsEnabled = MainNavButton.IsEnabled = ContributorsNavButton.IsEnabled = true;

            LoadContent(AboutContent.CoAuthors);
        }

        void OnContributorsNavButtonClicked(object sender, EventArgs e)
        {
            ContributorsNavButton.IsEnabled = false;
            MainAuthorsNavButton.IsEnabled = CoAuthorsNavButton.IsEnabled = MainNavButton.IsEnabled = true;

            LoadContent(AboutContent.Contributors);
        }

        void LoadContent(string contentViewName)
        {
            Task.Run(() =>
            {
                // Disposing the loading handle hides the dialog once the content assignment is
                // queued, which may be before it actually runs.
                using (UserDialogs.Instance.Loading())
                {
                    var content = AboutContent.GetContentView(contentViewName);

                    // The view is built off the UI thread, but it must be attached on the main
                    // thread.
                    Device.BeginInvokeOnMainThread(() => AboutContentView.Content = content);
                }
            });
        }
    }
}
