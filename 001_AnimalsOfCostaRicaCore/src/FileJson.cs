/*
 * Describes one file by its url string and its size as a long.
 */
namespace AnimalsOfCostaRica.Core
{
    public class FileJson
    {
        public string url { get; set; }
        public long size { get; set; }
    }
}
