/*
 * Starting an image download takes a type string, such as the TypeOfDownload constants, plus
 * optional package names.
 */
namespace AnimalsOfCostaRica.Core
{
    public interface IImageDownloadService {
        void Start(string type, string[] packages = null);
    }

    public static class TypeOfDownload
    {
        public const string DEMO = "demo";
        public const string PACKAGE = "package";
        public const string UPDATE = "update";

        public const string TYPE = "type";
    }
}
