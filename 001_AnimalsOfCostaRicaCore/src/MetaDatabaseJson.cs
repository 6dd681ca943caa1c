/*
 * Carries database metadata: an API URL, base name, base version and its listed files.
 */
namespace AnimalsOfCostaRica.Core
{
    public class MetaDatabaseJson
    {
        public string Api_Url { get; set; }
        public string Base_Name { get; set; }
        public string Base_Version { get; set; }
        public FileJson[] File { get; set; }
    }
}
