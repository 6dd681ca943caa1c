/*
 * Loads the store's products and the user's purchases through the in-app purchase cache and
 * exposes the products as PackageModels sorted for a purchase page. Loading starts from the
 * constructor and can be run again, with shouldForceUpdate passed on to both cache calls. Passing
 * product ids marks the page as modal and limits the list to those products.
 */
using AnimalsOfCostaRica.Core.Helpers;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    [AddINotifyPropertyChangedInterface]
    public class PackagePurchaseViewModel
    {
        #region Properties
        /// <summary>
        /// Read once, when the view model is created. ListPackagesAsync does nothing while this is
        /// false.
        /// </summary>
        public bool IsConnected { get; set; } = ConnectivityHelper.IsConnected;
        public bool IsModal { get; set; }
        public List<PackageModel> Packages { get; set; }
        #endregion

        #region Constructor
        public PackagePurchaseViewModel(List<string> productIds = null)
        {
            IsModal |= productIds != null;

            // The task is discarded, so the constructor returns before Packages is set.
            _ = Task.Run(async () => await ListPackagesAsync(productIds: productIds));
        }
        #endregion

        #region Methods
        public async Task ListPackagesAsync(bool shouldForceUpdate = false, List<string> productIds = null)
        {
            if (!IsConnected) 
                return;

            // The loading dialog is disposed when the block ends, including after a caught
            // exception.
            using (DialogHelper.ShowLoading(string.Empty, () => { }))
            {
                try
                {
                    var products = await InAppPurchaseHelper.GetProductsFromCacheAsync(shouldForceUpdate);
                    var purchases = await InAppPurchaseHelper.GetPurchasesFromCacheAsync(shouldForceUpdate);
                    var filteredPackages = new List<PackageModel>();
                    if (products != null && purchases != null)
                    {
                        var completePackageId = InAppPurchaseHelper.GetCompletePackageStoreId();
                        if (!string.IsNullOrWhiteSpace(completePackageId))
                        {
                            // True only if a purchase of the complete package is in the Purchased
                            // state. Every model receives this same flag.
                            var hasCompletePackage = purchases.Any(x => x.ProductId.Equals(completePackageId) && x.State == Plugin.InAppBilling.Abstractions.PurchaseState.Purchased);
                            foreach (var product in products)
                            {
                                // With productIds ["a"], a product "b" is skipped. A null filter
                                // keeps every product.
                                if (productIds != null && !productIds.Any(product.ProductId.Equals))
                                    continue;
                                filteredPackages.Add(product.ToPackageModel(hasCompletePackage));
                            }
                            // Packages stays unchanged if products, purchases or the complete
                            // package id are missing, or if an exception is swallowed below.
                            Packages = filteredPackages.OrderBy(x => x.Sorting).ToList();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
