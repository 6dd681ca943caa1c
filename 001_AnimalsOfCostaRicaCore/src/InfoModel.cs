/*
 * Carries display data for a class, order or family and counts the species beneath it in the Realm
 * database. The constructor copies every field, ObjectType records which kind the object is, and
 * GetSpeciesCount uses that type to choose a counting walk. Each walk opens its own Realm
 * instance, looks the object up by ObjectId and counts species through the nested lists.
 */
using System;
using AnimalsOfCostaRica.Core.Helpers;
using Realms;

namespace AnimalsOfCostaRica.Core
{
    public class InfoModel
    {
        #region Properties

        public string ObjectId { get; set; }
        public Type ObjectType { get; set; }

        public string LatinName { get; set; }
        public string EnName { get; set; }
        public string DeName { get; set; }
        public string FrName { get; set; }
        public string EsName { get; set; }

        public string Notes { get; set; }
        public string WebLink { get; set; }
        public string WikipediaHistory { get; set; }
        /// <summary>
        /// Falls back to the Latin name when EnName is null, empty or whitespace; for example, an
        /// EnName of "  " with a LatinName of "Aves" gives "Aves".
        /// </summary>
        public string Title
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(EnName))
                {
                    return EnName;
                }

                return LatinName;
            }
        }

        #endregion

        #region Constructors

        public InfoModel(string objectId, Type objectType, string latinName, string enName, string deName, string frName, string esName, string notes, string weblink, string wikipediaHistory)
        {
            ObjectId = objectId;
            ObjectType = objectType;
            LatinName = latinName;
            EnName = enName;
            DeName = deName;
            FrName = frName;
            EsName = esName;
            Notes = notes;
            WebLink = weblink;
            WikipediaHistory = wikipediaHistory;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Matches on the type's simple name only, so any type other than the three listed returns
        /// 0 without touching the database.
        /// </summary>
        public int GetSpeciesCount()
        {
            int result = 0;

            switch (ObjectType.Name)
            {
                case nameof(Classis):
                    result = GetSpeciesCountForClassis();
                    break;
                case nameof(Ordo):
                    result = GetSpeciesCountForOrdo();
                    break;
                case nameof(Familia):
                    result = GetSpeciesCountForFamilia();
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Counts every species entry under every family of every order; for example, two orders
        /// whose families hold 3 and 4 species give 7. A species listed in two families is counted
        /// once for each.
        /// </summary>
        int GetSpeciesCountForClassis()
        {
            int result = 0;

            // The walk stays inside the using block because the objects returned by Find belong to
            // this Realm instance, which is disposed at the end.
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                // ObjectId must be the primary key of an existing Classis, since the result of
                // Find is used without a null check.
                var classis = realm.Find<Classis>(ObjectId);
                foreach (var ordo in classis.OrdoList)
                {
                    foreach (var familia in ordo.FamiliaList)
                    {
                        foreach (var species in familia.SpeciesList)
                        {
                            result++;
                        }
                    }
                }
            }

            return result;
        }

        int GetSpeciesCountForOrdo()
        {
            int result = 0;

            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                // As above, ObjectId must name an existing Ordo; the count covers each family's
                // species list.
                var ordo = realm.Find<Ordo>(ObjectId);
                foreach (var familia in ordo.FamiliaList)
                {
                    foreach (var species in familia.SpeciesList)
                    {
                        result++;
                    }
                }
            }

            return result;
        }

        int GetSpeciesCountForFamilia()
        {
            int result = 0;

            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                // With a Familia only one level is walked, so the result equals the number of
                // entries in SpeciesList.
                var familia = realm.Find<Familia>(ObjectId);
                foreach (var species in familia.SpeciesList)
                {
                    result++;
                }
            }

            return result;
        }

        #endregion
    }
}
