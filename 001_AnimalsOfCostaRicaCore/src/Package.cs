/*
 * Stores a photo package sold in the store as a Realm object, with its ownership, install flags
 * and files. UpdateOwnership sets IsOwned inside one write transaction on each package in the
 * given list whose StoreId matches the product id, ignoring case.
 */
using System.Collections.Generic;
using AnimalsOfCostaRica.Core.Models.RealmDB;
using Realms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// A photo package sold in the store; Package-1 is the free demo (thumbnail) package.
    /// </summary>
    public class Package : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string StoreId { get; set; }

        public string EnName { get; set; }

        public string EnNotes { get; set; }

        [Indexed]
        public int Sorting { get; set; }

        public string Thumbnail { get; set; }

        public bool ReadyForRelease { get; set; }

        public bool IsOwned { get; set; }

        public bool IsHiResInstalled { get; set; }

        public bool IsMedResInstalled { get; set; }

        /// <summary>
        /// Not stored by Realm; true when either resolution is installed.
        /// </summary>
        [Ignored]
        public bool IsInstalled => IsHiResInstalled || IsMedResInstalled;

        public IList<File> Files { get; }

        /// <summary>
        /// Marks the release-ready package sold under productId as owned.
        /// </summary>
        public static void UpdateOwnership(Realm realm, string productId, List<Package> releaseReadyPkgs)
        {
            // Realm changes must run inside a write transaction, and the matches found in this
            // loop commit together.
            realm.Write(() =>
            {
                foreach (var package in releaseReadyPkgs)
                {
                    // The match ignores case: a product id of ABC marks a package whose StoreId is
                    // abc as owned.
                    if (package.StoreId.ToLower().Equals(productId.ToLower()))
                    {
                        package.IsOwned = true;
                    }
                }
            });
        }
    }
}
