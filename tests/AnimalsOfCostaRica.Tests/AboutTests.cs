/*
 * Drives the app's About page, one app start per test. The first test walks the page's four
 * sections. It checks that the button of the section being shown is disabled and that each tapped
 * link reports an "Opened:" line. The other two tests check that back returns to whichever screen
 * opened the page: the home screen, or the tabbed page with Browse current.
 */
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class AboutTests
    {
        [Fact]
        public void TheAboutPageShowsTheVersionsItsFourSectionsAndOpensTheirLinks()
        {
            using var phone = new PhoneRun();
            var about = phone.Tap("OpenInformationPage");
            Assert.Contains("Animals of Costa Rica - v1.1.8", about);
            Assert.Contains("Database - v2020-05-27.r36", about);
            // The section being shown has its own button disabled, so Main is disabled on opening
            // and Authors is disabled once it is chosen.
            Assert.Contains("button \"Main\" (disabled)", about);
            // The trailing newline pins the end of the opened address, so a longer address that
            // merely starts with this one would not pass.
            Assert.Contains("Opened: https://fieldguide.example/\n", phone.Tap("link \"https://fieldguide.example/\""));

            var authors = phone.Tap("button \"Authors\"");
            Assert.Contains("Anton Moser", authors);
            Assert.Contains("button \"Authors\" (disabled)", authors);
            // Each address of a text opens on its own tap.
            Assert.Contains("Opened: mailto:anton.moser@mail.example\n", phone.Tap("link \"anton.moser@mail.example\""));
            Assert.Contains("Opened: https://anton.moser.example/\n", phone.Tap("link \"https://anton.moser.example\""));
            Assert.Contains("Tomás Vega", phone.Tap("button \"CoAuthors\""));
            var collaborators = phone.Tap("button \"Collaborators\"");
            // The picture element and the name on the next line are matched as one string, which
            // also fixes their order.
            Assert.Contains("<angel_solis>\nAngel Solis", collaborators);
            Assert.Contains("button \"Collaborators\" (disabled)", collaborators);
            // Choosing Main again brings its text back, so switching sections works in both
            // directions.
            Assert.Contains("Please also visit our website", phone.Tap("button \"Main\""));
        }

        [Fact]
        public void BackFromAboutCostaRicaAndLiteratureOpenedOnTheHomeScreenReturnsToIt()
        {
            // Root and AirTable address are null, so PhoneRun makes a fresh root and uses its
            // local default address; the --no-network option is passed through to the app.
            using var phone = new PhoneRun(null, null, "--no-network");
            Assert.Contains("(AboutPage)", phone.Tap("OpenInformationPage"));
            // Each page opened from the home screen must go back to HomePage, not to the tabs.
            Assert.Contains("(HomePage)", phone.Do("back"));
            Assert.Contains("<costarica_01.jpg>", phone.Tap("OpenCostaRicaPage"));
            Assert.Contains("(HomePage)", phone.Do("back"));
            Assert.Contains("Stiles, F. G. & Skutch", phone.Tap("OpenLiteraturePage"));
            Assert.Contains("(HomePage)", phone.Do("back"));
        }

        [Fact]
        public void BackFromAboutOpenedFromTheToolbarReturnsToTheTabs()
        {
            using var phone = new PhoneRun();
            phone.Tap("OpenMainPage");
            Assert.Contains("Database - v2020-05-27.r36", phone.Tap("menu About"));
            // Opened from the toolbar menu, About must return to SearchPage with Browse still the
            // current tab, unlike the home-screen case.
            var back = phone.Do("back");
            Assert.Contains("(SearchPage)", back);
            Assert.Contains("tab Browse (current)", back);
        }
    }
}
