/*
 * Holds a list of FamiliaJsonRecord entries together with an offset string.
 */
using System.Collections.Generic;

namespace AnimalsOfCostaRica.Core
{
    public class FamiliaRecordList
    {
        public string offset { get; set; }
        public List<FamiliaJsonRecord> records { get; set; }
    }
}
