using Realms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// A species photo: the file names of its three sizes, its photographer and camera data.
    /// </summary>
    public class Photo : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        [Indexed]
        public int Sorting { get; set; }

        public string PictureThumb { get; set; }

        public string PictureMR { get; set; }

        public string PictureHR { get; set; }

        public string Gender { get; set; }

        public string EnNotes { get; set; }

        public Species Species { get; set; }

        public Photographer Photographer { get; set; }

        public Exif Exif { get; set; }
    }
}
