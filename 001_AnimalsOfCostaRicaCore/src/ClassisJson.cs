/*
 * Holds one class-level taxon entry as read from JSON: a sorting number, the Latin name and four
 * localized names, English notes and links, and thumbnail references.
 */
using Newtonsoft.Json;

namespace AnimalsOfCostaRica.Core
{
    public class ClassisJson
    {
        public string GLOBAL_KEY { get; set; }
        public int Sorting { get; set; }
        public string Latin_Name { get; set; }
        public string EN_Name { get; set; }
        public string DE_Name { get; set; }
        public string ES_Name { get; set; }
        public string FR_Name { get; set; }
        public string EN_Notes { get; set; }
        public string EN_Wikipedia_History { get; set; }
        public string EN_Web_Link { get; set; }
        public string[] Ref_Thumbnail { get; set; }
        /// <summary>
        /// The JSON key "#Ordo" is not a valid C# identifier, so the attribute maps it onto
        /// OrdoCounter.
        /// </summary>
        [JsonProperty("#Ordo")]
        public int OrdoCounter { get; set; }
    }
}
