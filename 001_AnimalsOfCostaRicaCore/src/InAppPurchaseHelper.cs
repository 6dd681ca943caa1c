/*
 * Connects the in-app billing plugin to the local Realm Package table. It fetches store products
 * and purchases and caches them in static fields. It records ownership on packages and builds
 * PackageModel objects that carry price, thumbnail and an install-status label.
 * UpdatePackageOwnershipInDb drives the main flow: it loads purchases, and if the package stored
 * under key "Package-2" was bought, it treats every store product as owned; otherwise it uses only
 * the purchased items. Billing calls connect, do their work and then disconnect in a finally
 * block. Store product ids are matched to Package.StoreId without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models.RealmDB;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public static class InAppPurchaseHelper
    {
        #region -- Private --

        /// <summary>
        /// Products and purchases are cached here and shared by all callers. They are fetched again
        /// when a cache is null, when it is empty, or when forceUpdate is passed.
        /// </summary>
        static IEnumerable<InAppBillingProduct> _products;
        static IEnumerable<InAppBillingPurchase> _purchases;

        #endregion

        /// <summary>
        /// The package looked up by the fixed primary key "Package-2" also decides ownership and
        /// status in UpdatePackageOwnershipInDb and GetPackageStatusText.
        /// </summary>
        public static string GetCompletePackageStoreId()
        {
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                return realm.Find<Package>("Package-2").StoreId;
            }
        }

        /// <summary>
        /// When hasCompletePkg is true, Owned is set to true whatever the stored IsOwned says.
        /// Calling ToList first moves the case-insensitive StoreId match into LINQ to Objects.
        /// Title, notes, thumbnail and sorting come from the matched Package; the id and localized
        /// price come from the store product.
        /// </summary>
        public static PackageModel ToPackageModel(this InAppBillingProduct item, bool hasCompletePkg = false)
        {
            var _imageHelper = DependencyService.Get<IImageHelper>();
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                var pkg = realm.All<Package>().ToList().FirstOrDefault(x => x.StoreId.ToLower().Equals(item.ProductId.ToLower()));
                var model = new PackageModel
                {
                    Owned = hasCompletePkg ? hasCompletePkg : pkg.IsOwned,
                    Title = pkg.EnName,
                    ProductId = item.ProductId,
                    Description = pkg.EnNotes,
                    PriceString = item.LocalizedPrice,
                    Thumbnail = string.IsNullOrEmpty(pkg.Thumbnail) ? new FileImageSource() : _imageHelper.Load(pkg.Thumbnail).Source,
                    Sorting = pkg.Sorting,
                    Status = GetPackageStatusText(item.ProductId)
                };
                return model;
            }
        }

        /// <summary>
        /// A purchase carries no price, so Description and PriceString stay unset. Owned is read
        /// from the database, so it reflects ownership only after Package.UpdateOwnership has run,
        /// which is the order UpdatePackageOwnershipInDb uses.
        /// </summary>
        public static PackageModel ToPackageModel(this InAppBillingPurchase item)
        {
            var _imageHelper = DependencyService.Get<IImageHelper>();
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                var pkg = realm.All<Package>().ToList().FirstOrDefault(x => x.StoreId.ToLower().Equals(item.ProductId.ToLower()));
                var model = new PackageModel
                {
                    Owned = pkg.IsOwned,
                    Title = pkg.EnName,
                    ProductId = item.ProductId,
                    Thumbnail = string.IsNullOrEmpty(pkg.Thumbnail) ? new FileImageSource() : _imageHelper.Load(pkg.Thumbnail).Source,
                    Sorting = pkg.Sorting,
                    Status = GetPackageStatusText(item.ProductId)


                };

               return model;
            }
        }

        /// <summary>
        /// The store is queried only for packages that are ReadyForRelease and have a non-blank
        /// StoreId. For example, with three packages where one is not ready and one has a blank
        /// StoreId, only one id is requested.
        /// </summary>
        public static async Task<IEnumerable<InAppBillingProduct>> GetProductsFromCacheAsync(bool forceUpdate = false)
        {
            if (_products == null || !_products.Any() || forceUpdate)
            {
                try
                {
                    using (var realm = Realm.GetInstance(Constants.RealmConfig))
                    {
                        var release = realm.All<Package>().ToList().Where(x => x.ReadyForRelease && !string.IsNullOrWhiteSpace(x.StoreId)).Select(x => x.StoreId);
                        var purchasables = release.ToArray();
                        // ConnectAsync is attempted only when the device reports connectivity.
                        // DisconnectAsync in the finally block still runs when no connection was
                        // made.
                        if (ConnectivityHelper.IsConnected && await CrossInAppBilling.Current.ConnectAsync(ItemType.InAppPurchase))
                        {
                            _products = await CrossInAppBilling.Current.GetProductInfoAsync(ItemType.InAppPurchase, purchasables);
                        }
                        else
                        {
                            _products = new List<InAppBillingProduct>();
                        }
                    }


                }
                catch (Exception ex)
                {
                    // The exception is swallowed and the cache is set to an empty list, so the
                    // next call refetches, because an empty cache fails the Any check.
                    _products = new List<InAppBillingProduct>();
                }
                finally
                {
                    await CrossInAppBilling.Current.DisconnectAsync();
                }
            }

            return _products;
        }

        /// <summary>
        /// The cached purchases are returned as a new List on each call.
        /// </summary>
        public static async Task<List<InAppBillingPurchase>> GetPurchasesFromCacheAsync(bool forceUpdate = false)
        {
            if (_purchases != null && _purchases.Any() && !forceUpdate)
                return _purchases.ToList();

            try
            {
                if (ConnectivityHelper.IsConnected && await CrossInAppBilling.Current.ConnectAsync(ItemType.InAppPurchase))
                {
                    _purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);
                }
                else
                {
                    _purchases = new List<InAppBillingPurchase>();
                }
            }
            catch (Exception ex)
            {
                _purchases = new List<InAppBillingPurchase>();
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }

            return _purchases.ToList();
        }

        /// <summary>
        /// A Canceled purchase is returned when the device is offline, when connecting fails or
        /// when an exception is caught. This method updates neither the caches nor the database, so
        /// callers must refresh with forceUpdate to see the new purchase.
        /// </summary>
        public static async Task<InAppBillingPurchase> PurchaseAsync(string productStoreId)
        {
            var purchase = new InAppBillingPurchase { State = PurchaseState.Canceled };
            try
            {
                if (ConnectivityHelper.IsConnected && await CrossInAppBilling.Current.ConnectAsync(ItemType.InAppPurchase))
                {
                    purchase = await CrossInAppBilling.Current.PurchaseAsync(productStoreId, ItemType.InAppPurchase, "payload");
                }
            }
            catch (Exception ex)
            {
            }finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }

            return purchase;
        }

        /// <summary>
        /// Returns models only for ReadyForRelease packages, ordered by Sorting. It calls
        /// Package.UpdateOwnership for each product or purchase id it handles.
        /// </summary>
        public static async Task<List<PackageModel>> UpdatePackageOwnershipInDb(bool shouldForceUpdate = false)
        {
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                var models = new List<PackageModel>();
                
                    var purchases = await GetPurchasesFromCacheAsync(shouldForceUpdate);
                    if (purchases != null)
                    {
                        // The release-ready packages are loaded once and passed to every
                        // UpdateOwnership call and every membership test below.
                        var releaseReadyPkgs = realm.All<Package>().Where(x => x.ReadyForRelease).ToList();
                        var completePkgStoreId = GetCompletePackageStoreId();
                        // This branch requires a purchase whose id matches the "Package-2"
                        // StoreId, ignoring case, and whose State is Purchased.
                        if (!string.IsNullOrWhiteSpace(completePkgStoreId) && purchases.Any(x => x.ProductId.ToLower().Equals(completePkgStoreId.ToLower()) && x.State.Equals(PurchaseState.Purchased)))
                        {
                            // Every cached store product is treated as owned. ToPackageModel(true)
                            // forces Owned on each one, even when that product was never bought on
                            // its own.
                            var products = await GetProductsFromCacheAsync(shouldForceUpdate);
                            if (products != null && products.Any())
                            {
                                foreach (var item in products)
                                {
                                    Package.UpdateOwnership(realm, item.ProductId, releaseReadyPkgs);
                                    if (releaseReadyPkgs.Any(x => x.StoreId.ToLower().Equals(item.ProductId.ToLower()))){
                                        models.Add(item.ToPackageModel(true));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Every purchase in the list is processed here, whatever its State.
                            foreach (var item in purchases)
                            {
                                Package.UpdateOwnership(realm, item.ProductId, releaseReadyPkgs);
                                if (releaseReadyPkgs.Any(x => x.StoreId.ToLower().Equals(item.ProductId.ToLower())))
                                {
                                    models.Add(item.ToPackageModel());
                                }
                            }
                        }
                   
                }


                return models.OrderBy(x => x.Sorting).ToList(); ;
            }
        }

        /// <summary>
        /// Builds a label such as "Installed 7/10 (Med Res)" by counting files whose Url contains
        /// "hires" or "medres".
        /// </summary>
        static string GetPackageStatusText(string productId)
        {
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                var pkg = realm.All<Package>().ToList().FirstOrDefault(x => x.StoreId.ToLower().Equals(productId.ToLower()));
                // Returns "Not Installed" when no package matches the id or the package has no
                // files.
                if (pkg==null || pkg.Files == null || !pkg.Files.Any())
                    return "Not Installed";

                string labelText = string.Empty;
                int installedCount;
                int totalFiles;

                // For an installed package, the resolution follows IsHiResInstalled. For example,
                // 10 medres files with 7 installed give "7/10 (Med Res)".
                if(pkg.IsInstalled)
                {
                    var type = pkg.IsHiResInstalled ? "hires" : "medres";
                    var resType = pkg.IsHiResInstalled ? "(Hi Res)" : "(Med Res)";
                    installedCount = pkg.Files.Count(f => f.IsInstalled && f.Url.Contains(type));
                    totalFiles = pkg.Files.Count(f => f.Url.Contains(type));
                    labelText = $"{installedCount}/{totalFiles} {resType}";
                }
                else
                {
                    // For a package that is not installed, medium resolution counts are used when
                    // any medres file is installed; otherwise the hires counts are used.
                    var medResFiles = pkg.Files.Where(f => f.Url.Contains("medres")).ToList();
                    var installedMedResCount = medResFiles.Count(f => f.IsInstalled);
                    var hiResFiles = pkg.Files.Where(f => f.Url.Contains("hires")).ToList();
                    var installedHiResCount = hiResFiles.Count(f => f.IsInstalled);
                    var hasMedRes = installedMedResCount > 0;
                    installedCount = hasMedRes ? installedMedResCount : installedHiResCount;
                    totalFiles = hasMedRes ? medResFiles.Count : hiResFiles.Count;
                    labelText = hasMedRes ? $"{installedMedResCount}/{medResFiles.Count} {"(Med Res)"}" : $"{installedHiResCount}/{hiResFiles.Count} {"(Hi Res)"}";
                }

                // When "Package-2" is installed, its state overrides the per-file counts. The
                // label then reads either "Installed" plus the counts or just "Installed".
                var completePkgInstalled = realm.Find<Package>("Package-2").IsInstalled;
                if (pkg.Files.Any(x => x.Url.Contains("complete")) && completePkgInstalled){
                    return "Installed " + labelText;
                }
                else if (completePkgInstalled){
                    return "Installed";
                }
                else
                {
                    // Equal counts mean installed. If no file Url contains the chosen resolution,
                    // the counts are 0 and 0, which gives "Installed 0/0 (Hi Res)".
                    if (installedCount == totalFiles){
                        return "Installed " + labelText;
                    }
                    else if (installedCount != 0 && installedCount < totalFiles){
                        return "Partially Installed " + labelText;
                    }
                    else{
                        return "Not Installed";
                    }
                }   

            }
        }
    }
}
