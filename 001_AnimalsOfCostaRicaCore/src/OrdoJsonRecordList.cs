/*
 * Holds a list of OrdoJsonRecord entries together with an offset string.
 */
using System.Collections.Generic;

namespace AnimalsOfCostaRica.Core
{
    public class OrdoJsonRecordList
    {
        public string offset { get; set; }
        public List<OrdoJsonRecord> records { get; set; }
    }
}
