/*
 * Plain classes that Json.NET fills from downloaded JSON describing orders, packages,
 * photographers, photos and species. Package, photographer, photo and species data each arrive as
 * a record list holding an offset string and a list of records. Each record pairs an id with a
 * fields object whose properties match JSON keys by name. Links to other items are carried as
 * string arrays in the properties named Ref_ or Species, and attached files as FileJson arrays.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Unlike the other kinds below, OrdoJson has no matching record-list or record class in this
    /// file.
    /// </summary>
    public class OrdoJson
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
        public string[] Ref_Classis { get; set; }
        public string[] Ref_Thumbnail { get; set; }
        /// <summary>
        /// The JSON key starts with '#', which a C# name cannot contain, so the attribute maps that
        /// key onto FamiliaCounter.
        /// </summary>
        [JsonProperty("#Familia")]
        public int FamiliaCounter { get; set; }
    }

    public class PackageJsonRecordList
    {
        /// <summary>
        /// offset is read as a plain string and nothing in this file interprets it.
        /// </summary>
        public string offset { get; set; }
        public List<PackageJsonRecord> records { get; set; }
    }

    public class PackageJsonRecord
    {
        /// <summary>
        /// id identifies the record itself and is separate from the GLOBAL_KEY held inside fields.
        /// </summary>
        public string id { get; set; }
        public PackageJson fields { get; set; }
    }

    public class PackageJson
    {
        public string GLOBAL_KEY { get; set; }
        public string STORE_ID { get; set; }
        public string EN_Name { get; set; }
        public string EN_Notes { get; set; }
        public int Sorting { get; set; }
        public int Auto_Count { get; set; }
        /// <summary>
        /// If the key is absent from the JSON, Json.NET leaves this at its default of false.
        /// </summary>
        public bool Ready_For_Release { get; set; }
        public FileJson[] Icon { get; set; }
        public string[] Species { get; set; }
        /// <summary>
        /// The JSON key contains hyphens, which C# names cannot, so the attribute maps it onto the
        /// underscore-named property.
        /// </summary>
        [JsonProperty("Image-ZIP-Files")]
        public FileJson[] Image_Zip_Files { get; set; }
    }

    public class PhotographerJsonRecordList
    {
        public string offset { get; set; }
        public List<PhotographerJsonRecord> records { get; set; }
    }

    public class PhotographerJsonRecord
    {
        public string id { get; set; }
        public PhotographerJson fields { get; set; }
    }

    public class PhotographerJson
    {
        public string GLOBAL_KEY { get; set; }
        public string Name { get; set; }
    }

    public class PhotoJsonRecordList
    {
        public string offset { get; set; }
        public List<PhotoJsonRecord> records { get; set; }
    }

    public class PhotoJsonRecord
    {
        public string id { get; set; }
        public PhotoJson fields { get; set; }
    }

    public class PhotoJson
    {
        public string GLOBAL_KEY { get; set; }
        public int Sorting { get; set; }
        public string Latin_Name { get; set; }
        public string EN_Notes { get; set; }
        public string Gender { get; set; }
        public string Stage_of_Development { get; set; }
        /// <summary>
        /// The same picture at three sizes, each as a FileJson array; a key missing from the JSON
        /// leaves its array null.
        /// </summary>
        public FileJson[] Picture_HR { get; set; }
        public FileJson[] Picture_MR { get; set; }
        public FileJson[] Picture_Thumb { get; set; }
        /// <summary>
        /// References hold only strings, so linking a photo to its species or photographer must be
        /// done by matching them against other records.
        /// </summary>
        public string[] Ref_Species { get; set; }
        public string[] Ref_Photographer { get; set; }
    }

    public class SpeciesJsonRecordList
    {
        public string offset { get; set; }
        public List<SpeciesJsonRecord> records { get; set; }
    }

    public class SpeciesJsonRecord
    {
        public string id { get; set; }
        public SpeciesJson fields { get; set; }
    }

    public class SpeciesJson
    {
        public string GLOBAL_KEY { get; set; }
        public int Sorting { get; set; }
        public string Latin_Name { get; set; }
        /// <summary>
        /// Synonyms arrive as one string per language, while regions and references arrive as
        /// arrays.
        /// </summary>
        public string Latin_Synonyms { get; set; }
        public string EN_Name { get; set; }
        public string EN_Synonyms { get; set; }
        public string DE_Name { get; set; }
        public string DE_Synonyms { get; set; }
        public string ES_Name { get; set; }
        public string ES_Synonyms { get; set; }
        public string FR_Name { get; set; }
        public string FR_Synonyms { get; set; }
        public string EN_Notes { get; set; }
        public string EN_Wikipedia_History { get; set; }
        public string EN_Web_Link { get; set; }
        public string EN_Distribution_Notes { get; set; }
        public string[] Distribution_Regions { get; set; }
        public string[] Ref_Packages { get; set; }
        public string[] Ref_Familia { get; set; }
        public string[] Ref_Thumbnail { get; set; }
        public string EN_Similarities { get; set; }
        public string[] Ref_Similar_Species { get; set; }
    }
}
