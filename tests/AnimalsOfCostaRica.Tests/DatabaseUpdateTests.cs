/*
 * Checks database updates across restarts that share one Root. The app compares its installed
 * version with the one the local AirTable server offers, downloads a newer one, and asks for a
 * restart. The newer version is installed at the next start. The second test turns on developer
 * options by tapping the logo five times, then forces a chosen version for the next start. That
 * forced version is kept afterwards, because the production version on offer is older.
 */
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class DatabaseUpdateTests
    {
        /// <summary>
        /// The shipped database's version, the server's production version, and a test version
        /// newer than both.
        /// </summary>
        const string Shipped = "2020-05-27.r36", Production = "2020-09-14.r37", Test = "2020-10-02.r38";

        [Fact]
        public void ANewerDatabaseIsDownloadedAndInstalledAtTheNextStart()
        {
            // Port 8072 rather than the default, so each start is given the server's address
            // explicitly.
            using var server = new AirTableServer(8072);
            string root;
            using (var phone = new PhoneRun(airTable: server.Address))
            {
                // Root is kept so that the next start uses the same storage, which makes it a
                // restart.
                root = phone.Root;
                Assert.True(phone.WaitFor("Restart needed"));
                // The alert waits for its answer before the purchase encouragement shows.
                Assert.DoesNotContain("Continue with free version", phone.Screen);
                Assert.Contains("Continue with free version", phone.Do("ok"));
                // Until the restart the shipped version stays installed; the downloaded one waits
                // for the next start.
                Assert.Equal(Shipped, (string)phone.Preference("installedDatabaseVersion"));
            }

            using (var phone = new PhoneRun(root, server.Address))
            {
                // The amphibian species count rises from 10 to 12, showing that the listing now
                // comes from the newer database.
                Assert.Contains("1 O | 4 F | 12 S | Amphibians | Amphibia", phone.Tap("OpenMainPage"));
                Assert.Equal(Production, (string)phone.Preference("installedDatabaseVersion"));
                // With the newer version installed, nothing newer is offered, so no restart alert
                // appears.
                Assert.DoesNotContain("Restart needed", phone.Do("wait"));
            }
        }

        [Fact]
        public void TheDeveloperOverrideInstallsTheChosenVersionAndAnOlderProductionOneIsNotDownloaded()
        {
            string root;
            // Started before the server exists, so the update check at this start gets no answer.
            var first = new PhoneRun(airTable: "http://127.0.0.1:8072");
            // The server comes after the start, so that start finds no update.
            using var server = new AirTableServer(8072);
            using (var phone = first)
            {
                root = phone.Root;
                phone.Tap("OpenMainPage");
                phone.Tap("menu About");
                // Four taps are not enough; only the fifth turns the options on.
                for (int i = 0; i < 4; i++)
                    Assert.DoesNotContain("Developer Options enabled!", phone.Tap("AcrLogoTapped"));
                Assert.Contains("Developer Options enabled!", phone.Tap("AcrLogoTapped"));
                phone.Do("back");
                phone.Tap("menu Settings");
                phone.Tap("Developer Options");
                // The developer options list the versions the server has, so waiting for the test
                // version waits for that list to load.
                Assert.True(phone.WaitFor(Test));
                Assert.Contains(Production, phone.Screen);
                phone.Tap(Test);
                phone.Tap("Override database on next start");
                // The choice is only stored here; installing it waits for the next start.
                Assert.Equal(Test, (string)phone.Preference("OverrideDatabaseVersion"));
            }

            using (var phone = new PhoneRun(root, server.Address))
            {
                Assert.Equal(Test, (string)phone.Preference("installedDatabaseVersion"));
                phone.Tap("OpenMainPage");
                phone.Tap("menu Settings");
                phone.Tap("Developer Options");
                // Tapping the switch now turns the override off, so the third start runs without
                // it.
                Assert.Contains("switch off", phone.Tap("Override database on next start"));
            }

            // The production version is older than the installed one.
            using (var phone = new PhoneRun(root, server.Address))
            {
                Assert.DoesNotContain("Restart needed", phone.Do("wait"));
                Assert.Equal(Test, (string)phone.Preference("installedDatabaseVersion"));
                // The pending update version stays at the installed one rather than moving back to
                // the older production version.
                Assert.Equal(Test, (string)phone.Preference("updateDatabaseVersion"));
            }
        }
    }
}
