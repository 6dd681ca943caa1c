/*
 * Holds a list of ExifJsonRecord entries together with an offset string.
 */
using System.Collections.Generic;

namespace AnimalsOfCostaRica.Core
{
    public class ExifJsonRecordList
    {
        public string offset { get; set; }
        public List<ExifJsonRecord> records { get; set; }
    }
}
