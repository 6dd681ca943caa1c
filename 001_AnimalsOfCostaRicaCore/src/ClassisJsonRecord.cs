/*
 * Pairs a record id string with its deserialized ClassisJson fields.
 */
namespace AnimalsOfCostaRica.Core
{
    public class ClassisJsonRecord
    {
        public string id { get; set; }
        public ClassisJson fields { get; set; }
    }
}
