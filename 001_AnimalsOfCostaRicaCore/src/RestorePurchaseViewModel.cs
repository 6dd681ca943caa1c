/*
 * Lists the packages returned by InAppPurchaseHelper.UpdatePackageOwnershipInDb for a
 * restore-purchases page, loading once after construction.
 */
using AnimalsOfCostaRica.Core.Helpers;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    [AddINotifyPropertyChangedInterface]
    public class RestorePurchaseViewModel
    {
        #region Properties
        public bool IsConnected { get; set; } = ConnectivityHelper.IsConnected;
        public List<PackageModel> Packages { get; set; }
        #endregion

        #region Constructor
        public RestorePurchaseViewModel()
        {
            // The load is queued on the main thread, so the constructor returns before Packages is
            // set.
            Device.BeginInvokeOnMainThread(async () => await ListPackagesAsync());
        }
        #endregion

        #region Methods
        public async Task ListPackagesAsync()
        {
            if (!IsConnected) 
                return;

            using (DialogHelper.ShowLoading(string.Empty, () => { }))
            {
                try
                {
                    // Any exception is swallowed and Packages keeps its previous value, while the
                    // loading dialog still closes.
                    Packages = await InAppPurchaseHelper.UpdatePackageOwnershipInDb(shouldForceUpdate: false);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
