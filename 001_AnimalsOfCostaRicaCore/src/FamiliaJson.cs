/*
 * Holds one family-level taxon entry as read from JSON: sorting number, Latin and localized names,
 * English notes and links, plus order and thumbnail references.
 */
using Newtonsoft.Json;

namespace AnimalsOfCostaRica.Core
{
    public class FamiliaJson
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
        public string[] Ref_Ordo { get; set; }
        public string[] Ref_Thumbnail { get; set; }
        /// <summary>
        /// The JSON key "#Species" is not a valid C# identifier, so the attribute maps it onto
        /// SpeciesCounter.
        /// </summary>
        [JsonProperty("#Species")]
        public int SpeciesCounter { get; set; }
    }
}
