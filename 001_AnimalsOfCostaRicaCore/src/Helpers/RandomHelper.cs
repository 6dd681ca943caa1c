/*
 * Looks up the thumbnail Photo of a taxon record in the Realm database, choosing the record class
 * from the runtime type's name.
 */
using AnimalsOfCostaRica.Core.Helpers;
using Realms;
using System;

namespace AnimalsOfCostaRica.Core.Helpers
{
    public static class RandomHelper
    {
        public static Photo GetPhoto(Type type, string id)
        {
            var results = new Photo();
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                // Matching uses the simple type name. Any other type skips the lookup and returns
                // the empty Photo created above.
                switch (type.Name)
                {
                    case "Classis":
                        results = realm.Find<Classis>(id).Thumbnail;
                        break;
                    case "Ordo":
                        results = realm.Find<Ordo>(id).Thumbnail;
                        break;
                    case "Familia":
                        results = realm.Find<Familia>(id).Thumbnail;
                        break;
                    case "Species":
                        results = realm.Find<Species>(id).Thumbnail;
                        break;
                }
            }
            return results;
        }
    }
}
