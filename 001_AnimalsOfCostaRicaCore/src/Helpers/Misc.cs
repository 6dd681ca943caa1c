/*
 * Empty class with only a parameterless constructor; it holds nothing.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Realms;

namespace AnimalsOfCostaRica.Core.Helpers
{
    public class Misc
    {
        public Misc() { }
    }
}
