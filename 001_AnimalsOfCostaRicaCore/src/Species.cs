/*
 * Describes one animal species stored by Realm: its names and synonyms in Latin, English, German,
 * Spanish and French, English notes, family, photos, packages, similar species and user flags.
 * Indexed properties make Realm queries that filter on them faster.
 */
using System.Collections.Generic;
using Realms;

namespace AnimalsOfCostaRica.Core
{
    public class Species : RealmObject
    {
        /// <summary>
        /// Id must be unique among Species objects, because Realm enforces primary keys.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }

        [Indexed]
        public int Sorting { get; set; }

        [Indexed]
        public string LatinName { get; set; }

        [Indexed]
        public string LatinSynonyms { get; set; }

        [Indexed]
        public string EnName { get; set; }

        [Indexed]
        public string EnSynonyms { get; set; }

        [Indexed]
        public string DeName { get; set; }

        [Indexed]
        public string DeSynonyms { get; set; }

        [Indexed]
        public string EsName { get; set; }

        [Indexed]
        public string EsSynonyms { get; set; }

        [Indexed]
        public string FrName { get; set; }

        [Indexed]
        public string FrSynonyms { get; set; }

        public string EnNotes { get; set; }

        public string EnWebLink { get; set; }
        
        public string EnWikipediaHistory { get; set; }
        
        public string EnDistributionNotes { get; set; }

        public string Distribution { get; set; }

        public string EnSimilarities { get; set; }

        public Familia Familia { get; set; }

        public Photo Thumbnail { get; set; }

        /// <summary>
        /// Realm supplies these getter-only lists; change their contents inside a write transaction
        /// instead of assigning them.
        /// </summary>
        public IList<Package> PackageList { get; }

        public IList<Photo> PhotoList { get; }

        public IList<Species> SimilarSpeciesList { get; }

        /// <summary>
        /// Favourite and seen flags are user state stored on the species itself.
        /// </summary>
        [Indexed]
        public bool IsFavourite { get; set; }

        [Indexed]
        public bool HasSeen { get; set; }
    }
}
