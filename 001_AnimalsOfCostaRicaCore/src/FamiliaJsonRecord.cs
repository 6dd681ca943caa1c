/*
 * Pairs a record id string with its deserialized FamiliaJson fields.
 */
namespace AnimalsOfCostaRica.Core
{
    public class FamiliaJsonRecord
    {
        public string id { get; set; }
        public FamiliaJson fields { get; set; }
    }
}
