/*
 * Drives the settings page and reads the state of each control. ControlAfter finds a setting's row
 * on the screen and returns the line after it, which holds the switch or button. The tests change
 * the network, the SD card and the settings between reads. NoServer and AirTableServer share port
 * 8072, so a test gets either no database update at start or a newer database that then waits for
 * a restart. The SD card test runs twice on one root: the first run downloads the database and the
 * second installs thumbnails on the card.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class SettingsTests
    {
        // Nothing listens here, so the start's database check finds no server.
        const string NoServer = "http://127.0.0.1:8072";

        /// <summary>The line of the control that follows a row's text, e.g. "[8] switch off (disabled)".</summary>
        static string ControlAfter(string screen, string row)
        {
            // Lines are trimmed, so EndsWith checks compare the control text itself.
            var lines = screen.Split('\n').Select(l => l.Trim()).ToList();
            // FindIndex gives -1 for a missing row, and adding one then returns the first line; a
            // row on the last line makes the index run past the end and throw.
            return lines[lines.FindIndex(l => l.Contains(row)) + 1];
        }

        static string OpenSettings(PhoneRun phone)
        {
            phone.Tap("OpenMainPage");
            return phone.Tap("menu Settings");
        }

        static string ChooseFrench(PhoneRun phone)
        {
            // Returns the screen after the choice, so the caller can read the setting's new value.
            phone.Tap("Primary Language for Names");
            return phone.Tap("button \"French\"");
        }

        static string OpenHylidae(PhoneRun phone)
        {
            phone.Tap("Amphibia");
            phone.Tap("Anura");
            return phone.Tap("Hylidae");
        }

        [Fact]
        public void ChoosingFrenchInSettingsShowsTheFrenchNamesAndTheLatinNameWhereOneIsBlank()
        {
            using var phone = new PhoneRun(airTable: NoServer);
            OpenSettings(phone);
            // The language row of the settings screen ends with the chosen language.
            Assert.EndsWith("| French", ChooseFrench(phone).Split('\n').First(l => l.Contains("Primary Language for Names")).Trim());
            phone.Do("back");

            var species = OpenHylidae(phone);

            Assert.Contains("Rainette aux yeux rouges | Agalychnis callidryas", species);
            Assert.Contains("| Rainette sablier | Dendropsophus ebraccatus", species);
            // Where a species has no French name, its Latin name fills both columns.
            Assert.Contains("| Smilisca phaeota | Smilisca phaeota", species);
        }

        [Fact]
        public void UpdateIsEnabledOnlyOnWifiOrOnCellularWhenItIsAllowed()
        {
            // Without a network at the start the demo thumbnails stay pending.
            using var phone = new PhoneRun(null, NoServer, "--no-network");
            const string update = "Update Content";

            // Update starts disabled offline, is enabled on wifi and is disabled on cellular until
            // cellular downloads are allowed.
            Assert.EndsWith("button \"Update\" (disabled)", ControlAfter(OpenSettings(phone), update));
            Assert.EndsWith("button \"Update\"", ControlAfter(phone.Do("network on"), update));
            Assert.EndsWith("button \"Update\" (disabled)", ControlAfter(phone.Do("network cellular"), update));
            // The row's switch is numbered one after the row's label, the same next-line rule
            // ControlAfter uses.
            phone.Do("tap " + (phone.Number("Allow Content Download Over Cellular Data") + 1));
            Assert.EndsWith("button \"Update\"", ControlAfter(phone.Screen, update));
            Assert.EndsWith("button \"Update\" (disabled)", ControlAfter(phone.Do("network off"), update));
            // Switching the network and the setting alone never starts a thumbnail download.
            Assert.DoesNotContain("Thumbnail download starting", phone.Screen);
        }

        [Fact]
        public void AnUpdateThatCannotStartLeavesTheButtonUsable()
        {
            // A downloaded database waits for a restart, so the thumbnail update does not start.
            using var server = new AirTableServer(8072);
            // The server answers on the start's database check, so a newer database is downloaded
            // and a restart is asked for.
            using var phone = new PhoneRun(airTable: server.Address);
            Assert.True(phone.WaitFor("Restart needed"));
            phone.Do("ok");
            phone.Tap("Continue with free version");
            // The home screen appears again and repeats the alert.
            phone.Do("ok");
            OpenSettings(phone);

            // Tapping Update shows the restart alert again, and the button stays enabled.
            var screen = phone.Tap("button \"Update\"");

            Assert.Contains("Restart needed", screen);
            Assert.EndsWith("button \"Update\"", ControlAfter(screen, "Update Content"));
        }

        [Fact]
        public void TheSdCardOptionNeedsACardAndThenTheUpdateDownloadsToItAndEnds()
        {
            // The newer database's files are on this server; the first start downloads it.
            using var server = new AirTableServer(8072);
            string root;
            // The first run only downloads the database into root and is disposed before the
            // second run reuses that root.
            using (var first = new PhoneRun(airTable: server.Address))
            {
                root = first.Root;
                Assert.True(first.WaitFor("Restart needed"));
            }

            // The second run starts offline, so nothing downloads until the update below.
            using var phone = new PhoneRun(root, server.Address, "--no-network");
            const string sdCard = "Download Packages To SD Card";
            // The SD card switch is disabled until a card is inserted.
            Assert.EndsWith("switch off (disabled)", ControlAfter(OpenSettings(phone), sdCard));
            phone.Do("back");
            phone.Do("sdcard in");
            Assert.EndsWith("switch off", ControlAfter(phone.Tap("menu Settings"), sdCard));
            phone.Do("tap " + (phone.Number(sdCard) + 1));
            phone.Do("network on");
            phone.Tap("button \"Update\"");

            Assert.True(phone.WaitFor("Thumbnail download finished!"));
            // The open page shows the end of the update.
            Assert.True(phone.WaitFor("No Update"));
            Assert.EndsWith("button \"No Update\" (disabled)", ControlAfter(phone.Screen, "Update Content"));
            // Exactly one copy of the thumbnail exists under root, and it is on the card.
            var thumbs = Directory.GetFiles(root, "thumb_Photo_86.jpg", SearchOption.AllDirectories);
            Assert.Single(thumbs);
            Assert.Contains(Path.DirectorySeparatorChar + "sdcard" + Path.DirectorySeparatorChar, thumbs[0]);
            // The card choice is also saved as a preference.
            Assert.Equal("True", (string)phone.Preference("SHOULD_USE_REMOVABLE_STORAGE"));
        }
    }
}
