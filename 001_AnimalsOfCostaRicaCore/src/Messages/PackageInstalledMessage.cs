/*
 * Carries no data; its type alone signals an installed package.
 */
using AnimalsOfCostaRica.Core.Models.RealmDB;

namespace AnimalsOfCostaRica.Core.Messages
{
    public class PackageInstalledMessage
    {

    }
}
