/*
 * Presents a store product as a list entry: title, price, thumbnail and status, plus two derived
 * labels and an install check. SubTitle depends on ownership and on whether the product id
 * contains the complete-package marker, and FullTitle appends it in parentheses. Installed reads
 * Package records from Realm each time it is read.
 */
using System.Linq;
using AnimalsOfCostaRica.Core.Helpers;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public class PackageModel
    {
        #region Private Members

        /// <summary>
        /// Used both as a substring test on ProductId and as the primary key of the complete
        /// Package.
        /// </summary>
        const string COMPLETE_ID = "allspecies";

        #endregion

        #region Properties

        public string ProductId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string PriceString { get; set; }
        public int Sorting { get; set; }
        public bool Owned { get; set; }
        public ImageSource Thumbnail { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// For example, an unowned "x.allspecies" gives "recommended", any other unowned product
        /// gives an empty string, and any owned product gives "already owned".
        /// </summary>
        public string SubTitle
        {
            get
            {
                if (!Owned)
                {
                    if (ProductId.Contains(COMPLETE_ID))
                    {
                        return "recommended";
                    }

                    return string.Empty;
                }

                return "already owned";
            }
        }
        public string FullTitle
        {
            get
            {
                // An empty SubTitle adds nothing, so FullTitle is just Title; otherwise the result
                // is, for example, "Birds\n(recommended)".
                string subTitle = string.IsNullOrWhiteSpace(SubTitle) ? string.Empty : $"\n({SubTitle})";

                return $"{Title}{subTitle}";
            }
        }

        public bool Installed
        {
            get
            {
                if (Owned)
                {
                    using (var realm = Realm.GetInstance(Constants.RealmConfig))
                    {
                        // An installed complete package counts as every owned product being
                        // installed, so it is checked before the product's own package.
                        var completePackageIsInstalled = realm.Find<Package>(COMPLETE_ID)?.IsInstalled ?? false;
                        if (completePackageIsInstalled)
                        {
                            return true;
                        }

                        // Matches on StoreId rather than the primary key; if no package has this
                        // StoreId, the result is false.
                        var packageWithProductId = realm.All<Package>().FirstOrDefault(o => o.StoreId.Equals(ProductId));
                        return packageWithProductId?.IsInstalled ?? false;
                    }
                }

                return false;
            }
        }

        #endregion
    }
}
