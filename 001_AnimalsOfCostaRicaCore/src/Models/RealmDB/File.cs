/*
 * Stores a downloadable file's address, size and install state in Realm, keyed by Id.
 */
using System.Linq;
using Newtonsoft.Json;
using Realms;

namespace AnimalsOfCostaRica.Core.Models.RealmDB
{
    public class File : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Url { get; set; }

        public long ByteSize { get; set; }

        public bool IsInstalled { get; set; }

        /// <summary>
        /// Realm fills this from every Package whose Files list holds this file.
        /// </summary>
        [Backlink(nameof(Package.Files))]
        public IQueryable<Package> Packages { get; }
    }
}
