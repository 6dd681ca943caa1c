/*
 * Lists packages through RestorePurchaseViewModel and lets the user download one again by its
 * store id. Each time the page appears it builds a new view model. It then subscribes to
 * connectivity changes, which rebuild the view model, and to package-installed messages, which
 * reload the package list. Both subscriptions are removed when the page disappears. Tapping a
 * package asks for confirmation if it is already installed, asks about cellular data when not on
 * Wi-Fi, and then starts the download.
 */
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Messages;
using FFImageLoading.Forms;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RestorePurchasePage : ContentPage
    {
        /// <summary>
        /// This is replaced on each appearance and each connectivity change, so the message handler
        /// always uses whichever instance is current.
        /// </summary>
        RestorePurchaseViewModel _viewModel;
        public RestorePurchasePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            BindingContext = _viewModel = new RestorePurchaseViewModel();
            Connectivity.ConnectivityChanged += OnConnectivityChanged;

            // The key string here must match the one used in the Unsubscribe call in
            // OnDisappearing.
            MessagingCenter.Subscribe<PackageInstalledMessage>(this, "PackageInstalledMessage", async (msg) =>
            {
                await _viewModel.ListPackagesAsync();
            });
        }

        protected override void OnDisappearing()
        {
            Connectivity.ConnectivityChanged -= OnConnectivityChanged;
            MessagingCenter.Unsubscribe<PackageInstalledMessage>(this, "PackageInstalledMessage");
            base.OnDisappearing();
        }

        void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            BindingContext = _viewModel = new RestorePurchaseViewModel();
        }

        async void OnPackageTapped(object sender, EventArgs e)
        {
            // If the cell is not bound to a PackageModel, the `as` cast yields null.
            var package = ((ViewCell)sender).BindingContext as PackageModel;

            if (package.Installed)
            {
                var download = await DisplayAlert(package.Title + " package already installed!", "Are you sure you want to download & re-install the package?", "Yes", "No");

                if (!download)
                    return;
            }

            try
            {
                var download = true;

                // The user is asked only when not on Wi-Fi and cellular downloads are off. The
                // answer is saved as the setting, so "No" keeps it off and skips the download.
                if (!ConnectivityHelper.IsWifiConnected && !Settings.AllowDownloadOverCellularData)
                {
                    download = await Application.Current.MainPage.DisplayAlert("Download package?", "Would you like to enable download over cellular data and download to your device now? You can also enable it manually and start the update at Settings.", "Yes", "No");
                    Settings.AllowDownloadOverCellularData = download;
                }

                if (download)
                {
                    // The cellular setting is read again here, after any change made by the prompt
                    // above.
                    await ConnectivityHelper.Run(async () =>
                    {
                        await DownloadHelper.DownloadByStoreIdAsync(new[] { package.ProductId });
                    }, Settings.AllowDownloadOverCellularData);
                }
            }
            catch (Exception)
            {
            }
        }
       
    }
}
