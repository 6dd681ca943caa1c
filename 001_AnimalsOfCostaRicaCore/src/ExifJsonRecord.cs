/*
 * Pairs a record id string with its deserialized ExifJson fields.
 */
namespace AnimalsOfCostaRica.Core
{
    public class ExifJsonRecord
    {
        public string id { get; set; }
        public ExifJson fields { get; set; }
    }
}
