/*
 * Holds a list of ClassisJsonRecord entries together with an offset string.
 */
using System.Collections.Generic;

namespace AnimalsOfCostaRica.Core
{
    public class ClassisJsonRecordList
    {
        public string offset { get; set; }
        public List<ClassisJsonRecord> records { get; set; }
    }
}
