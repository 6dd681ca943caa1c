/*
 * Reports the app's version name and storage figures to shared code. It gives free bytes on
 * internal data storage and, when a later app-specific external files directory exists, that
 * directory's path and free bytes. Any non-null entry after the first from GetExternalFilesDirs
 * counts as removable storage.
 */
using System.IO;

using Android.App;
using Android.OS;
using Android.Content.PM;

using System;
using System.Linq;

using AnimalsOfCostaRica.Core;

namespace AnimalsOfCostaRica.Droid
{
    using Java.IO;

    [Preserve(AllMembers = true)]
    public class InformationHelper : IInformationHelper
    {
        public string AppVersion => Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;

        public long InternalStorageFreeSpace => GetFreeSpace(Android.OS.Environment.DataDirectory.AbsolutePath);
        public bool IsRemovableStorageAvailable => GetRemovableStorageAvailability();
        public long RemovableStorageFreeSpace => IsRemovableStorageAvailable ? GetFreeSpace(RemovableStoragePath) : 0;
        public string RemovableStoragePath => GetRemovableStoragePath();

        private static long GetFreeSpace(string path)
        {
            var statFs = new StatFs(path);
            // Free bytes are the blocks available to the app times the block size; for example,
            // 1000 blocks of 4096 bytes give 4,096,000.
            return statFs.AvailableBlocksLong * statFs.BlockSizeLong;
        } 

        private static bool GetRemovableStorageAvailability()
        {
            // The first entry is on primary external storage, so only later entries count; Android
            // returns null for a volume that is not currently available.
            File[] dirs = Application.Context.GetExternalFilesDirs(null);
            if (dirs.Count() > 1)
            {
                return dirs.Skip(1)
                    .Any(x => x != null && !string.IsNullOrWhiteSpace(x.AbsolutePath));
            }

            return false;
        }

        private static string GetRemovableStoragePath()
        {
            File[] dirs = Application.Context.GetExternalFilesDirs(null);
            if (dirs.Count() > 1)
            {
                var file = dirs.Skip(1)
                    .FirstOrDefault(x => x != null && !string.IsNullOrWhiteSpace(x.AbsolutePath));
                // Returns an empty string when no entry qualifies, matching a false result from
                // the availability check.
                return file?.AbsolutePath ?? string.Empty;
            }

            return string.Empty;
        } 
    }
}
