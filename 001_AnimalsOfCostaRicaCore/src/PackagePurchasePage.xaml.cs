/*
 * Shows store packages through a view model and, on tap, either downloads an owned package again
 * or buys it through in-app billing, marks it owned in the Realm database, downloads it and
 * reloads the list. The view model is rebuilt each time the page appears and on every connectivity
 * change, and connectivity events are only handled between appearing and disappearing.
 */
using AnimalsOfCostaRica.Core.Helpers;
using Plugin.DownloadManager;
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.InAppBilling.Abstractions;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PackagePurchasePage : ContentPage
    {
        /// <summary>
        /// Replaced by each ReNewViewModel call, so the tap handler always works with the latest
        /// instance.
        /// </summary>
        private PackagePurchaseViewModel _viewModel;
        /// <summary>
        /// Null when the parameterless constructor is used, and handed unchanged to every new view
        /// model.
        /// </summary>
        private List<string> _packages;
        public PackagePurchasePage()
        {
            InitializeComponent();
        }
        public PackagePurchasePage(List<string> packages)
        {
            InitializeComponent();
            _packages = packages;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ReNewViewModel();
            // Removed again in OnDisappearing so repeated appearances don't stack handlers.
            Connectivity.ConnectivityChanged += OnConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            Connectivity.ConnectivityChanged -= OnConnectivityChanged;
            base.OnDisappearing();
        }

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            ReNewViewModel();
        }

        private void ReNewViewModel()
        {
            BindingContext = _viewModel = new PackagePurchaseViewModel(_packages);
        }

        private async void CloseModal(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync(true);
        }

        private async void OnPackageTapped(object sender, EventArgs e)
        {
            try
            {
                // The tapped cell's binding context must be a PackageModel, otherwise package is
                // null.
                var package = ((ViewCell)sender).BindingContext as PackageModel;

                // Owned packages skip billing; for an installed one, answering "No" leaves it
                // untouched.
                if (package.Owned)
                {
                    if (package.Installed)
                    {
                        if (!await DisplayAlert(package.Title + " package already installed!", "Are you sure you want to download & re-install the package?", "Yes", "No"))
                            return;
                    }
                            
                    await DownloadHelper.DownloadByStoreIdAsync(new[] { package.ProductId });
                    return;
                }

                var purchaseInfo = await InAppPurchaseHelper.PurchaseAsync(package.ProductId);

                // Only a completed purchase goes on; a null result or any other state does
                // nothing.
                if (purchaseInfo != null && purchaseInfo.State == PurchaseState.Purchased)
                {
                    using (var realm = Realm.GetInstance(Constants.RealmConfig))
                    {
                        // Both IDs are lowercased, so "Birds" matches "birds".
                        var pkg = realm.All<Package>().FirstOrDefault(p => p.StoreId.ToLower().Equals(package.ProductId.ToLower()));

                        // Without a matching local record the download still runs, but nothing is
                        // marked owned.
                        if (pkg != null)
                            realm.Write(() => { pkg.IsOwned = true; });
                    }

                    await DownloadHelper.DownloadByStoreIdAsync(new[] { package.ProductId });

                    // Forced so the list shows the new ownership.
                    await _viewModel.ListPackagesAsync(shouldForceUpdate: true);

                    if (_viewModel.IsModal)
                        await Navigation.PopModalAsync();
                }
            }
            catch (Exception ex) { }
        }

        private void OnDebugCancelPackagePurchase(object sender, ItemTappedEventArgs e) { }
    }
}
