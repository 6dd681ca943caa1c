/*
 * Realm-stored record for one taxonomic class: its sort position, its Latin name and names in four
 * languages, English notes and links, a thumbnail photo and the orders that belong to it.
 */
using System.Collections.Generic;
using Realms;

namespace AnimalsOfCostaRica.Core
{
    public class Classis : RealmObject
    {
        // Weaved Properties

        [PrimaryKey]
        public string Id { get; set; }

        [Indexed]
        public int Sorting { get; set; }

        [Indexed]
        public string LatinName { get; set; }

        [Indexed]
        public string EnName { get; set; }

        [Indexed]
        public string DeName { get; set; }

        [Indexed]
        public string EsName { get; set; }

        [Indexed]
        public string FrName { get; set; }

        public string EnNotes { get; set; }
        public string EnWebLink { get; set; }
        public string EnWikipediaHistory { get; set; }

        public Photo Thumbnail { get; set; }

        /// <summary>
        /// OrdoList has no setter, so orders are added to the list Realm provides rather than by
        /// assigning a new list.
        /// </summary>
        public IList<Ordo> OrdoList { get; }

        /// <summary>
        /// OrdoCounter is stored as its own value and nothing here derives it from OrdoList, so the
        /// two can differ.
        /// </summary>
        public int OrdoCounter { get; set; }
    }
}
