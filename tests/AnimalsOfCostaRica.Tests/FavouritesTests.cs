/*
 * Checks the star and eye marks on species. Marked species appear in the Favourites and Seen tabs,
 * grouped and sorted by class, order, family and species. The marks survive a restart and are
 * carried over into a newer database. Start opens the tabbed page offline, on a new or a given
 * root. Find types a name and switches to the details list, where Star and Eye tap the buttons
 * numbered right after a species row. DownloadedUpdate plants a newer database and its version in
 * the preferences, so the next start installs it.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class FavouritesTests
    {
        const string Newer = "2020-09-14.r37";

        static PhoneRun Start(string root = null)
        {
            // Offline, and with a null AirTable address, so PhoneRun's local default address is
            // used.
            var phone = new PhoneRun(root, null, "--no-network");
            phone.Tap("OpenMainPage");
            return phone;
        }

        /// <summary>Finds the species by name in the Browse tab's details list.</summary>
        static void Find(PhoneRun phone, string name)
        {
            phone.Type("Enter name", name);
            // Only the details list shows the star and eye buttons, so it is switched on whenever
            // its icon shows inactive.
            if (phone.Screen.Contains("icon_toolbar_details_inactive"))
                phone.Tap("icon_toolbar_details");
        }

        /// <summary>
        /// Relies on a row's buttons following it in numbering: a row numbered 7 has its star at 8
        /// and its eye at 9.
        /// </summary>
        static void Star(PhoneRun phone, string name) => phone.Do("tap " + (phone.Number($"| {name} |") + 1));

        static void Eye(PhoneRun phone, string name) => phone.Do("tap " + (phone.Number($"| {name} |") + 2));

        /// <summary>
        /// Leaves the newer database where a finished update download puts it, for the next start
        /// to install.
        /// </summary>
        static void DownloadedUpdate(string root)
        {
            var files = Path.Combine(root, "home", "Documents");
            Directory.CreateDirectory(files);
            // Placed as update.realm in Documents, beside preferences.json, for the next start to
            // find.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "files", $"aocr_db_{Newer}.realm"), Path.Combine(files, "update.realm"));
            var preferences = Path.Combine(files, "preferences.json");
            // Existing preferences are kept and only the update version is set, so a root that has
            // already run keeps its other values.
            var values = File.Exists(preferences) ? JObject.Parse(File.ReadAllText(preferences)) : new JObject();
            values["updateDatabaseVersion"] = Newer;
            File.WriteAllText(preferences, values.ToString());
        }

        [Fact]
        public void MarkedSpeciesAreListedUnderTheirClassesAndKeptAcrossStarts()
        {
            const string macaw = "Great green macaw", frog = "Green and black poison dart frog";
            string root;
            using (var phone = Start())
            {
                root = phone.Root;
                Find(phone, "green");
                Star(phone, frog);
                Star(phone, macaw);
                Eye(phone, frog);

                var favourites = phone.Tap("tab Favourites");
                // Birds come before Amphibians, and each species sits under its class heading.
                Assert.Matches($"group: Birds \\(Aves\\)\n.*{macaw}(.|\n)*group: Amphibians \\(Amphibia\\)\n.*{frog}", favourites);
                phone.Tap(macaw);
                // Next, on a species opened from Favourites, moves to the following favourite.
                Assert.Contains($"== {frog} ==", phone.Tap("Next"));
                phone.Tap("Close");
                // Starring a second time removes the mark, and the open list drops the species at
                // once.
                Star(phone, macaw);
                Assert.DoesNotContain(macaw, phone.Screen);

                var seen = phone.Tap("tab Seen");
                Assert.Contains(frog, seen);
                Assert.DoesNotContain(macaw, seen);
            }

            // Single throws if more than one database file exists, so the check also covers a
            // stray second copy.
            var file = Directory.GetFiles(root, "default.realm", SearchOption.AllDirectories).Single();
            var written = File.GetLastWriteTimeUtc(file);

            using (var phone = Start(root))
            {
                // The installed database is kept, not installed again.
                Assert.Equal(written, File.GetLastWriteTimeUtc(file));
                var favourites = phone.Tap("tab Favourites");
                Assert.Contains(frog, favourites);
                Assert.DoesNotContain(macaw, favourites);
                Assert.Contains(frog, phone.Tap("tab Seen"));
            }
        }

        [Fact]
        public void TheListsAreSortedByClassOrderFamilyAndSpecies()
        {
            // The newer database lists the Gliding tree frog (Hylidae) after every other species.
            var root = PhoneRun.NewRoot();
            // The update is planted before the first start, so that first start already installs
            // the newer database.
            DownloadedUpdate(root);
            using var phone = Start(root);
            Assert.Equal(Newer, (string)phone.Preference("installedDatabaseVersion"));
            Find(phone, "frog");
            Star(phone, "Strawberry poison frog");
            Star(phone, "Gliding tree frog");
            Find(phone, "Scarlet macaw");
            Star(phone, "Scarlet macaw");

            // Birds precede Amphibians by class. Within the amphibians, sorting puts the Gliding
            // tree frog before the Strawberry poison frog, even though the database lists it last.
            Assert.Matches("group: Birds(.|\n)*Scarlet macaw(.|\n)*"
                + "group: Amphibians(.|\n)*Gliding tree frog(.|\n)*Strawberry poison frog", phone.Tap("tab Favourites"));
        }

        [Fact]
        public void TheMarksAreCarriedOverWhenADatabaseIsInstalled()
        {
            string root;
            using (var phone = Start())
            {
                root = phone.Root;
                Find(phone, "Strawberry poison frog");
                Star(phone, "Strawberry poison frog");
                Eye(phone, "Strawberry poison frog");
                phone.Tap("tab Favourites");
                phone.Tap("tab Seen");
            }
            // The update is planted after the marks were made, so the next start installs the
            // newer database over a root that already has marks.
            DownloadedUpdate(root);

            using (var phone = Start(root))
            {
                Assert.Equal(Newer, (string)phone.Preference("installedDatabaseVersion"));
                Assert.Contains("Strawberry poison frog", phone.Tap("tab Favourites"));
                Assert.Contains("Strawberry poison frog", phone.Tap("tab Seen"));
            }
        }
    }
}
