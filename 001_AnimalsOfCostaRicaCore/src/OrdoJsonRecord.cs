/*
 * Pairs a record id string with its deserialized OrdoJson fields.
 */
namespace AnimalsOfCostaRica.Core
{
    public class OrdoJsonRecord
    {
        public string id { get; set; }
        public OrdoJson fields { get; set; }
    }
}
