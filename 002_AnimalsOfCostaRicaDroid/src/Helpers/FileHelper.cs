/*
 * Unpacks a downloaded zip archive in place and replaces it with an empty marker file, reporting
 * the outcome to App Center analytics. The archive is sought first on removable storage, then in
 * the default download folder, and its entries are extracted into that same folder. While a
 * download is running, each written entry's compressed size is added to the download manager's
 * byte count, and the shared progress bar follows it. An analytics event with the file name, path,
 * size and timing is sent on success; on failure it is sent with whatever fields were gathered,
 * and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;

using Android.App;
using Android.Content;
using Android.OS;
using AnimalsOfCostaRica.Core;
using AnimalsOfCostaRica.Core.Interfaces;
using AnimalsOfCostaRica.Core.Helpers;

using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Android.Util;

namespace AnimalsOfCostaRica.Droid.Helpers
{
    [Preserve(AllMembers = true)]
    public class FileHelper : IFileHelper
    {
        public bool Exists(string filePath) => File.Exists(filePath);

        //if downloaded file is a zip archive, this will extract the file 
        //into the default file storage and delete the zip archive
        public void ExtractAndDeleteArchive(string fileName)
        {
            // Analytics properties, filled in as each step succeeds.
            var data = new Dictionary<string, string>();
            data.Add("fileName", fileName);

            Stopwatch sw = new Stopwatch();

            // Taken once from the static DownloadHelper, so the byte count below builds up over
            // all entries.
            Core.Helpers.DownloadManager manager = DownloadHelper.Manager;
            string downloadPath = string.Empty;
            string filePath = string.Empty;

            var defaultFilePath = Path.Combine(Settings.DefaultDownloadPath, fileName);
            var sdFilePath = Path.Combine(Settings.RemovableStorageDownloadPath, fileName);

            // The removable-storage copy wins when both exist; with neither, the method throws
            // before anything is opened or sent to analytics.
            if (File.Exists(sdFilePath))
            {
                downloadPath = Settings.RemovableStorageDownloadPath;
                filePath = sdFilePath;
            }
            else if (File.Exists(defaultFilePath))
            {
                downloadPath = Settings.DefaultDownloadPath;
                filePath = defaultFilePath;
            }
            else
            {
                throw new FileNotFoundException($"FileHelper.ExtractAndDelete({fileName}) file not found.");
            }

            data.Add("filePath", filePath);

            try
            {
                sw.Start();

                long size;
                using (var archive = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    size = archive.Length;
                    data.Add("fileSize", $"{size} bytes");
                    
                    using (ZipArchive zipArchive = new ZipArchive(archive))
                    {
                        // Full path of the extraction folder with exactly one trailing separator,
                        // so the prefix test below cannot match a sibling such as Downloads2 when
                        // the root is Downloads.
                        var extractRoot = Path.GetFullPath(downloadPath + "/");
                        if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                        {
                            extractRoot += Path.DirectorySeparatorChar;
                        }

                        foreach (ZipArchiveEntry entry in zipArchive.Entries)
                        {
                            // An entry whose name resolves outside the extraction folder, e.g.
                            // ../x.png, is skipped without error and never written.
                            var location = Path.GetFullPath(downloadPath + "/" + entry.FullName);
                            if (!location.StartsWith(extractRoot, StringComparison.Ordinal))
                            {
                                continue;
                            }

                            // Folders named in the archive are made as they come; a folder entry
                            // has no file to write.
                            Directory.CreateDirectory(Path.GetDirectoryName(location));
                            if (string.IsNullOrEmpty(entry.Name))
                            {
                                continue;
                            }

                            using (Stream fileEntry = entry.Open())
                            {

                                // FileMode.Create overwrites a file already at that path.
                                using (var fileStream = new FileStream(location, FileMode.Create, FileAccess.Write))
                                {
                                    fileEntry.CopyTo(fileStream);
                                }

                                if (DownloadHelper.IsDownloading)
                                {
                                    manager.AddToTotalBytesWritten(entry.CompressedLength);
                                    // The bar is moved by the difference, so it ends equal to the
                                    // ratio: e.g. 30 MB written of 60 MB expected gives 0.5,
                                    // whatever the bar held before.
                                    var trueProgress = (double)manager.TotalBytesWritten / manager.TotalBytesExpected;
                                    App.ProgressBarVM.Progress += trueProgress - App.ProgressBarVM.Progress;
                                }

                            }
                        }
                    }
                }

                sw.Stop();
                data.Add("extractionTime", $"{sw.ElapsedMilliseconds}ms");
                // MB per second: e.g. 20,971,520 bytes in 2000 ms gives 20971520 / 2 / 1024 / 1024
                // = 10; a 0 ms run divides by zero in double and yields infinity, not an
                // exception.
                var speed = (size / (sw.ElapsedMilliseconds / 1000d)) / 1024 / 1024;
                data.Add("extractionSpeed", $"{speed}");

                File.Delete(filePath);
                // Leaves an empty file named after the archive without its extension, e.g.
                // birds.zip leaves birds; Dispose closes the handle that Create returns.
                File.Create($"{downloadPath}/{Path.GetFileNameWithoutExtension(fileName)}").Dispose();

                Analytics.TrackEvent($"{Core.App.DeviceName}.ExtractAndDeleteArchive", data);
            }
            catch (Exception)
            {
                // The event is still sent with the fields gathered so far, lacking timing on
                // failure; the caller then fails the download.
                Analytics.TrackEvent($"{Core.App.DeviceName}.ExtractAndDeleteArchive", data);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
