using System.IO;
using System.Linq;
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnItsHomeScreenAndOpensTheBrowseTab()
        {
            using var phone = new PhoneRun();
            Assert.Contains("(HomePage)", phone.Screen);

            var tabs = phone.Tap("OpenMainPage");

            Assert.Contains("tab Browse (current)", tabs);
            Assert.Contains("3 O | 5 F | 12 S | Mammals | Mammalia", tabs);
            Assert.Equal("2020-05-27.r36", (string)phone.Preference("installedDatabaseVersion"));
        }

        [Fact]
        public void ASecondStartKeepsTheInstalledDatabaseAndItsMarks()
        {
            string root, database;
            using (var phone = new PhoneRun())
            {
                root = phone.Root;
                phone.Tap("OpenMainPage");
                phone.Tap("Amphibia");
                phone.Tap("Anura");
                phone.Tap("Hylidae");
                phone.Do("tap " + (phone.Number("Agalychnis callidryas") + 1));
                database = phone.Database().ToString();
            }
            var file = Directory.GetFiles(root, "default.realm", SearchOption.AllDirectories).Single();
            var written = File.GetLastWriteTimeUtc(file);

            using (var phone = new PhoneRun(root))
            {
                phone.Tap("OpenMainPage");
                Assert.Equal(written, File.GetLastWriteTimeUtc(file));
                Assert.Equal(database, phone.Database().ToString());
                Assert.Contains("\"IsFavourite\": true", database);
            }
        }
    }
}
