/*
 * Resolves image names to files in the download folders or to drawables compiled into the app, and
 * loads them into Forms images or native Android views. A name counts as a drawable when
 * Resource.Drawable has a field equal to the name without its extension, found by reflection on
 * every call. GetPath prefers the default download folder and otherwise returns the
 * removable-storage path without checking it. Load tries the file first, while the FFImageLoading
 * methods try the drawable first.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Reflection;

using Android.App;
using Android.Widget;

using Xamarin.Forms;

using AnimalsOfCostaRica.Core;
using AnimalsOfCostaRica.Core.Helpers;
using FFImageLoading;
using FFImageLoading.Forms;

namespace AnimalsOfCostaRica.Droid.Helpers
{
    [Preserve(AllMembers = true)]
    public class ImageHelper : IImageHelper
    {
        public bool Exists(string filename) => File.Exists(GetPath(filename)) || GetResourceId(filename) != 0;

        public Image Load(string filename)
        {
            // Blank names and names found in neither place get this empty source.
            Image image = new Image { Source = string.Empty };

            if(string.IsNullOrWhiteSpace(filename)) return image;

            string path = GetPath(filename);
            if (File.Exists(path))
            {
                image.Source = ImageSource.FromFile(path);
            }
            else if(GetResourceId(filename) != 0)
            {
                // The bare name is assigned, letting the Forms string-to-source conversion resolve
                // it as a bundled image.
                image.Source = filename;
            }

            return image;
        }

        public string GetPath(string filename)
        {
            var defaultDownloadPath = Path.Combine(Settings.DefaultDownloadPath, filename);
            if(File.Exists(defaultDownloadPath))
            {
                return defaultDownloadPath;
            }

            return Path.Combine(Settings.RemovableStorageDownloadPath, filename);
        }

        public async Task PreLoadAsync(string filename)
        {
            if(GetResourceId(filename) != 0)
            {
                await ImageService.Instance.LoadCompiledResource(Path.GetFileNameWithoutExtension(filename)).PreloadAsync();
            }
            else
            {
                await ImageService.Instance.LoadFile(GetPath(filename)).PreloadAsync();
            }
        }

        public async Task<ImageView> LoadImageViewAsync(string filename, ImageView view = null)
        {
            if (view == null) view = new ImageView(Android.App.Application.Context);

            if (GetResourceId(filename) != 0)
            {
                await ImageService.Instance.LoadCompiledResource(Path.GetFileNameWithoutExtension(filename)).IntoAsync(view);
            }
            else
            {
                await ImageService.Instance.LoadFile(GetPath(filename)).IntoAsync(view);
            }

            return view;
        }

        static int GetResourceId(string filename)
        {
            int resourceId = 0;

            var filenameNoExtension = Path.GetFileNameWithoutExtension(filename);
            FieldInfo[] fieldInfoArray = typeof(Resource.Drawable).GetFields();
            // The match is case-sensitive: toucan.png matches a field named toucan but not Toucan.
            if (fieldInfoArray.Any(x => x.Name.Equals(filenameNoExtension)))
            {
                resourceId = (int)typeof(Resource.Drawable).GetField(filenameNoExtension).GetValue(null);
            }

            return resourceId;
        }
    }
}
