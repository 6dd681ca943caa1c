/*
 * Builds fresh phone storage for each test and checks package buying and restoring. Installed
 * creates a new root holding preferences.json with the database version and a copy of
 * default.realm, and Edit can change that copy as JSON before any app run reads it. Start launches
 * the app with store purchases of the given product ids. Owned then reads a package's IsOwned flag
 * from the database the run has written. A run started offline and switched to "network on" makes
 * the restore happen online while no database update is found.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    /// <summary>Phones with an installed database and store purchases given by the test.</summary>
    static class Phones
    {
        /// <summary>
        /// Store product ids passed as the purchases argument of Start; the tests expect Birds to
        /// own only Package-3 and Complete to own Package-1 through Package-4.
        /// </summary>
        public const string Demo = "com.example.animalsofcostarica.demo";
        public const string Complete = "com.example.animalsofcostarica.allspecies";
        public const string Birds = "com.example.animalsofcostarica.birds";
        public const string Mammals = "com.example.animalsofcostarica.mammals";

        /// <summary>An AirTable address where nothing answers: no database update is found.</summary>
        public const string NoAirTable = "http://127.0.0.1:0";

        /// <summary>A new phone whose storage holds the database of that version as installed, edited first.</summary>
        public static string Installed(Action<JObject> edit = null, string version = "2020-05-27.r36")
        {
            var root = PhoneRun.NewRoot();
            var files = Path.Combine(root, "home", "Documents");
            Directory.CreateDirectory(files);
            // The default version copies the bundled asset database; any other version copies
            // data/files/aocr_db_{version}.realm, so version "x" reads aocr_db_x.realm.
            var source = version == "2020-05-27.r36"
                ? Path.Combine(AppContext.BaseDirectory, "Assets", "default.realm")
                : Path.Combine(AppContext.BaseDirectory, "data", "files", $"aocr_db_{version}.realm");
            // The stored version tells the app which database it already has; StartTests expects
            // "2020-05-27.r36" here when no root is given.
            File.WriteAllText(Path.Combine(files, "preferences.json"), new JObject { ["installedDatabaseVersion"] = version }.ToString());
            // The database is copied as text, which keeps it readable by Edit's JSON parse of this
            // same file.
            File.WriteAllText(Path.Combine(files, "default.realm"), File.ReadAllText(source));
            Edit(root, edit);
            return root;
        }

        /// <summary>
        /// Does nothing for a null edit; Single throws when the root holds no default.realm or more
        /// than one.
        /// </summary>
        public static void Edit(string root, Action<JObject> edit)
        {
            if (edit == null) return;
            var file = Directory.GetFiles(root, "default.realm", SearchOption.AllDirectories).Single();
            var database = JObject.Parse(File.ReadAllText(file));
            edit(database);
            File.WriteAllText(file, database.ToString());
        }

        /// <summary>
        /// Each table is an array of rows keyed by their "Id" string; First throws when no row has
        /// that id.
        /// </summary>
        public static JObject Row(JObject database, string table, string id) =>
            (JObject)database[table].First(r => (string)r["Id"] == id);

        /// <summary>The demo package's thumbnails are installed, so no thumbnail update starts.</summary>
        public static void DemoInstalled(JObject database)
        {
            // With the demo package's hi-res flag and its file both set, the start finds nothing
            // pending for the demo thumbnails.
            Row(database, "Package", "Package-1")["IsHiResInstalled"] = true;
            Row(database, "File", "File-1")["IsInstalled"] = true;
        }

        /// <summary>Starts the app while the store holds purchases of these products (the billing stand-in's test hook).</summary>
        public static PhoneRun Start(string root, string airTable, string purchases, params string[] options) =>
            PhoneRun.WithPurchases(purchases, root, airTable, options);

        /// <summary>
        /// Reads the database at call time, so it reflects whatever the run has saved by then; a
        /// missing or null IsOwned makes the cast fail.
        /// </summary>
        public static bool Owned(PhoneRun phone, string package) => (bool)Row(phone.Database(), "Package", package)["IsOwned"];
    }

    public class PurchaseTests
    {
        [Fact]
        public void PurchasePackagesListsTheReleasedPackagesAndNothingIsBoughtOrRestored()
        {
            // No purchases are given and no server answers, so the home screen only offers
            // packages and the free version.
            using var phone = new PhoneRun(Phones.Installed(Phones.DemoInstalled), Phones.NoAirTable);
            Assert.Contains("Available In-App Packages", phone.Screen);

            phone.Tap("Continue with free version");
            phone.Tap("OpenMainPage");
            phone.Tap("Purchase Packages");
            Assert.True(phone.WaitFor("Mammals"));
            Assert.Contains("| Free Demo | <ic_shopping_cart_white.png> | EUR 4.99 | The free demo version", phone.Screen);
            Assert.Contains("| Complete Package (recommended) |", phone.Screen);
            Assert.Contains("| Birds |", phone.Screen);
            Assert.DoesNotContain("(already owned)", phone.Screen);

            // Tapping a package with no store purchase leaves every package unowned, as the next
            // lines check.
            phone.Tap("| Birds |");
            Assert.DoesNotContain("(already owned)", phone.Screen);
            Assert.All(new[] { "Package-1", "Package-2", "Package-3", "Package-4" }, p => Assert.False(Phones.Owned(phone, p)));

            // Going offline on the purchase page replaces the prices with the no-connection alert.
            phone.Do("network off");
            Assert.Contains("There is no internet connection", phone.Screen);
            Assert.DoesNotContain("EUR 4.99", phone.Screen);

            phone.Do("ok");
            phone.Do("back");
            phone.Do("network on");
            // Restoring with nothing bought shows the prompt but lists no package thumbnails.
            phone.Tap("Restore Purchases");
            Assert.Contains("Click on the purchased package", phone.Screen);
            Assert.DoesNotContain("There is no internet connection", phone.Screen);
            Assert.DoesNotContain("thumb_Package", phone.Screen);
        }

        [Fact]
        public void RestoreMarksAPurchasedPackageOwnedUnlocksItsSpeciesAndOffersItsDownload()
        {
            // Birds is the only purchase; the app starts offline and the network comes on before
            // the restore.
            using var phone = Phones.Start(Phones.Installed(), Phones.NoAirTable, Phones.Birds, "--no-network");
            phone.Do("network on");
            phone.Tap("OpenMainPage");
            phone.Tap("Restore Purchases");

            // Restore lists only the owned package, here not yet installed, and sets IsOwned on
            // Package-3 alone.
            Assert.True(phone.WaitFor("| Birds | Not Installed"));
            Assert.DoesNotContain("Mammals", phone.Screen);
            Assert.True(Phones.Owned(phone, "Package-3"));
            Assert.False(Phones.Owned(phone, "Package-2"));
            Assert.False(Phones.Owned(phone, "Package-4"));

            phone.Tap("| Birds |");
            Assert.Contains("You have enough space for either of two download options", phone.Screen);
            Assert.Contains("Download Med Res", phone.Screen);

            // Leaving both pages and browsing to a bird checks that the restored package removes
            // the species' lock.
            phone.Do("back");
            phone.Do("back");
            phone.Tap("Aves");
            phone.Tap("Piciformes");
            phone.Tap("Ramphastidae");
            var toucan = phone.Screen.Split('\n').Single(l => l.Contains("Yellow-throated toucan"));
            Assert.DoesNotContain("lock_image", toucan);
        }

        [Fact]
        public void TheCompletePackageOwnsEveryReleasedPackageAndRestoreShowsEachInstallStatus()
        {
            // One installed file and a med-res flag on Package-3 give the install statuses
            // asserted below: Birds 1/1 and the Complete package 1/3, both Med Res.
            var root = Phones.Installed(database =>
            {
                Phones.Row(database, "File", "File-2")["IsInstalled"] = true;
                Phones.Row(database, "Package", "Package-3")["IsMedResInstalled"] = true;
            });
            using var phone = Phones.Start(root, Phones.NoAirTable, Phones.Complete, "--no-network");
            phone.Do("network on");
            phone.Tap("OpenMainPage");
            phone.Tap("Restore Purchases");

            Assert.True(phone.WaitFor("| Mammals |"));
            // Restoring the Complete product marks all four packages owned, the demo included.
            Assert.All(new[] { "Package-1", "Package-2", "Package-3", "Package-4" }, p => Assert.True(Phones.Owned(phone, p)));
            Assert.Contains("| Free Demo |", phone.Screen);
            Assert.Contains("| Birds | Installed 1/1 (Med Res)", phone.Screen);
            Assert.Contains("| Complete Package | Partially Installed 1/3 (Med Res)", phone.Screen);
            Assert.Contains("| Mammals | Not Installed", phone.Screen);
        }
    }
}
