/*
 * Holds the list of MetaDatabaseJsonRecord entries, with no offset string.
 */
using System.Collections.Generic;

namespace AnimalsOfCostaRica.Core
{
    public class MetaDatabaseJsonRecordList
    {
        public List<MetaDatabaseJsonRecord> records { get; set; }
    }
}
