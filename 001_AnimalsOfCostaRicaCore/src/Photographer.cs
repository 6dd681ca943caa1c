/*
 * Realm record for a photographer, keyed by Id; each Photo links to one.
 */
using Realms;

namespace AnimalsOfCostaRica.Core
{
    public class Photographer : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
