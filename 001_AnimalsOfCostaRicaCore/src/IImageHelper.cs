using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public interface IImageHelper
    {
        /// <summary>
        /// Filenames are resolved against the platform base path from GetPath.
        /// </summary>
        bool Exists(string filename);
        Image Load(string filename);

        /// <summary>
        /// This method containes the source image's base path, which differs between Android and iOS.
        /// Relative paths will not work for images in pages bound to a model, only hard coded paths like
        /// the sienna background do.
        /// </summary>
        /// <returns>The path.</returns>
        /// <param name="filename">Filename.</param>
        string GetPath(string filename);
    }

    /// <summary>
    /// All comes first so it is the default value of the enum.
    /// </summary>
    public enum DistributionRegions {
        All,
        NW, NE, NM, CM, SW, SE, SM, PO, AO
    }
}
