/*
 * Exercises picture downloads against the local AirTable server. It covers thumbnails from
 * Settings, the choice of medium or high resolution by free space, and cancelling a download that
 * never completes. It also covers resuming a failed download at the next start, and installing a
 * zip whose name changes under URL encoding. Each test prepares the storage with Phones before the
 * start and drives the app with taps. It then checks the installed flags in the database file and
 * the files under the download-path preference.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class DownloadTests
    {
        [Fact]
        public void UpdateInSettingsDownloadsAndInstallsTheDemoThumbnails()
        {
            using var server = new AirTableServer();
            var root = Phones.Installed(version: "2020-09-14.r37");
            // The app starts with the network off, and a command turns it on before the taps.
            using var phone = new PhoneRun(root, server.Address, "--no-network");
            phone.Do("network on");
            phone.Tap("OpenMainPage");
            phone.Tap("Settings");
            phone.Tap("\"Update\"");

            // Until joins every screen drawn while it waits, so the earlier starting message is
            // still in the result.
            var seen = phone.Until("Thumbnail download finished!");
            Assert.Contains("Thumbnail download starting!", seen);
            Assert.Contains("Thumbnail download finished!", seen);
            var downloads = (string)phone.Preference("DEFAULT_DOWNLOAD_PATH");
            Assert.True(File.Exists(Path.Combine(downloads, "thumb_Photo_20.jpg")));
            // Both the package's flag and its file's flag are set once the thumbnails are
            // installed.
            Assert.True((bool)Phones.Row(phone.Database(), "Package", "Package-1")["IsHiResInstalled"]);
            Assert.True((bool)Phones.Row(phone.Database(), "File", "File-1")["IsInstalled"]);

            phone.Do("back");
            // Back on the class list, the Mammals row shows the downloaded thumbnail by its full
            // path.
            Assert.Contains($"<{Path.Combine(downloads, "thumb_Photo_20.jpg")}> | 3 O | 5 F | 12 S | Mammals", phone.Screen);
        }

        [Fact]
        public void TheChoiceOfResolutionFollowsTheFreeSpace()
        {
            var root = Phones.Installed(database =>
            {
                Phones.DemoInstalled(database);
                foreach (var file in new[] { "File-3", "File-4", "File-5" })
                    Phones.Row(database, "File", file)["ByteSize"] = 1L << 50;
            });
            // Birds and Mammals are both bought; the purchases are given comma-separated.
            using var phone = Phones.Start(root, Phones.NoAirTable, Phones.Birds + "," + Phones.Mammals, "--no-network");
            phone.Do("network on");
            phone.Tap("OpenMainPage");
            phone.Tap("Restore Purchases");
            Assert.True(phone.WaitFor("| Mammals |"));

            phone.Tap("| Birds |");
            // For Birds the high-resolution download does not fit, so only medium resolution is
            // offered.
            Assert.Contains("Medium resolution images will be downloaded", phone.Screen);
            Assert.Contains("Download Med Res", phone.Screen);
            Assert.DoesNotContain("Download Hi Res", phone.Screen);

            phone.Tap("Cancel");
            phone.Tap("| Mammals |");
            // For Mammals no resolution fits, so no download button is offered at all.
            Assert.Contains("Not enough space available", phone.Screen);
            Assert.DoesNotContain("Download Med Res", phone.Screen);
        }

        [Fact]
        public void CancelStopsTheRunningDownloadAndASecondOneIsRefused()
        {
            // A server that takes the requests and never answers: the download keeps running.
            var silent = new TcpListener(IPAddress.Loopback, 8071);
            // Port 8071 is where the shipped database's files point, so the download connects and
            // then waits without end.
            silent.Start();
            // The finally block frees the port even when an assertion fails, so later tests can
            // listen on 8071.
            try
            {
                using var phone = Phones.Start(Phones.Installed(), Phones.NoAirTable, Phones.Birds);
                phone.Tap("OpenMainPage");
                Assert.Contains("progress 0%", phone.Screen);

                phone.Tap("Restore Purchases");
                phone.Tap("| Birds |");
                // A second download asked for while one is running is refused with this alert.
                Assert.Contains("Download in progress", phone.Screen);

                phone.Do("ok");
                phone.Do("back");
                // The quotes match the Cancel button's own line, not other text containing the
                // word.
                phone.Tap("\"Cancel\"");
                var seen = phone.Until("Download canceled!");
                Assert.Contains("Download canceled!", seen);
                Assert.DoesNotContain("\"Cancel\"", phone.Screen);
                Assert.False((bool)Phones.Row(phone.Database(), "Package", "Package-1")["IsHiResInstalled"]);
                Assert.False((bool)Phones.Row(phone.Database(), "File", "File-1")["IsInstalled"]);
                // Cancelling also empties the record of the last attempted packages.
                Assert.Equal("", (string)phone.Preference("LAST_DOWNLOAD_ATTEMPT_PACKAGES"));
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void AFailedDownloadEndsInAnErrorAndIsResumedAtTheNextStart()
        {
            using var server = new AirTableServer();
            var root = Phones.Installed(database =>
            {
                Phones.DemoInstalled(database);
                // The medium-resolution file is pointed at a name the server does not have, so its
                // download fails.
                Phones.Row(database, "File", "File-2")["Url"] = server.Address + "/files/aocr_birds_medres_missing.zip";
            });
            using (var phone = Phones.Start(root, Phones.NoAirTable, Phones.Birds))
            {
                phone.Tap("Download Med Res");
                var seen = phone.Until("Download error!");
                Assert.Contains("Download error!", seen);
                Assert.False((bool)Phones.Row(phone.Database(), "Package", "Package-3")["IsMedResInstalled"]);
            }

            // Between the two starts the address is set to a file the server has, so the resumed
            // attempt can finish.
            Phones.Edit(root, database => Phones.Row(database, "File", "File-2")["Url"] = server.Address + "/files/aocr_birds_medres.zip");
            using (var phone = Phones.Start(root, Phones.NoAirTable, Phones.Birds))
            {
                var seen = phone.Until("Package download finished!");
                // The second start resumes on its own, with no tap, from the attempt the failed
                // start recorded.
                Assert.Contains("Attempting to resume last download...", seen);
                Assert.Contains("Package download finished!", seen);
                var database = phone.Database();
                Assert.True((bool)Phones.Row(database, "Package", "Package-3")["IsMedResInstalled"]);
                // Only the medium package is installed; the high-resolution package and its file
                // stay uninstalled.
                Assert.False((bool)Phones.Row(database, "Package", "Package-3")["IsHiResInstalled"]);
                Assert.False((bool)Phones.Row(database, "File", "File-3")["IsInstalled"]);
            }
        }

        [Fact]
        public void AFileWhoseNameTheUrlEncodingChangesIsInstalledWithTheFoldersInIt()
        {
            var data = Path.Combine(PhoneRun.NewRoot(), "data");
            CopyFolder(Path.Combine(AppContext.BaseDirectory, "data"), data);
            // The copy's name holds a comma, a character that URL encoding changes, so the
            // installed file has to be matched back through the encoded name.
            File.Copy(Path.Combine(data, "files", "aocr_birds_medres.zip"), Path.Combine(data, "files", "aocr_birds_medres,2.zip"));
            using (var zip = ZipFile.Open(Path.Combine(data, "files", "aocr_birds_medres,2.zip"), ZipArchiveMode.Update))
            {
                // A folder entry plus a file inside it, so installing has to create the folder
                // before writing the file.
                zip.CreateEntry("extra/");
                zip.CreateEntry("extra/Photo_50_mr.jpg");
            }
            // The server serves the copied data folder, which is the only one holding the extra
            // zip.
            using var server = new AirTableServer(data: data);
            var root = Phones.Installed(database =>
            {
                Phones.DemoInstalled(database);
                // The address keeps the raw comma.
                Phones.Row(database, "File", "File-2")["Url"] = "http://127.0.0.1:8071/files/aocr_birds_medres,2.zip";
            });
            using var phone = Phones.Start(root, Phones.NoAirTable, Phones.Birds);
            phone.Tap("Download Med Res");

            Assert.Contains("Package download finished!", phone.Until("Package download finished!"));
            // The extra file lands under the download path inside its own folder.
            Assert.True(File.Exists(Path.Combine((string)phone.Preference("DEFAULT_DOWNLOAD_PATH"), "extra", "Photo_50_mr.jpg")));
            Assert.True((bool)Phones.Row(phone.Database(), "File", "File-2")["IsInstalled"]);
            Assert.True((bool)Phones.Row(phone.Database(), "Package", "Package-3")["IsMedResInstalled"]);
        }

        /// <summary>
        /// Copies a tree by replacing the source prefix in every path. Directories are created
        /// first, then the root itself in case it has no subfolders, then every file is copied.
        /// </summary>
        static void CopyFolder(string from, string to)
        {
            foreach (var dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to));
        }
    }
}
