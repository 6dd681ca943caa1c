/*
 * Wraps MetaDatabaseJson fields; unlike the other record types it has no id.
 */
namespace AnimalsOfCostaRica.Core
{
    public class MetaDatabaseJsonRecord
    {
        public MetaDatabaseJson fields { get; set; }
    }
}
