/*
 * Starts the default phone, opens the browse tab, checks the class row counts and the stored
 * database version.
 */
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
            // The mammals row shows order, family and species counts before its names.
            Assert.Contains("3 O | 5 F | 12 S | Mammals | Mammalia", tabs);
            Assert.Equal("2020-05-27.r36", (string)phone.Preference("installedDatabaseVersion"));
        }
    }
}
