/*
 * Carries one photo's camera settings as plain strings: model, aperture, exposure time, ISO, lens,
 * focal length and flash, tied to the photo through Ref_Photo.
 */
namespace AnimalsOfCostaRica.Core
{
    public class ExifJson
    {
        public string GLOBAL_KEY { get; set; }
        public string Ref_Photo { get; set; }
        public string Model { get; set; }
        public string Aperture { get; set; }
        public string ExposureTime { get; set; }
        public string ISO { get; set; }
        public string LensID { get; set; }
        public string FocalLength { get; set; }
        public string Flash { get; set; }
    }
}
