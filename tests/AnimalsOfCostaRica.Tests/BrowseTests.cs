/*
 * Checks the Browse tab's drill-down from class to order to family to species by comparing each
 * screen's list rows with expected text. Rows keeps only numbered lines that begin with a
 * thumbnail tag, and cuts everything up to the first "> | ". That leaves the counts, the common
 * name and the Latin name. The tests also cover back steps through the levels, the group info
 * page, the lock on species of packages not owned, the setting that hides those species, and the
 * toolbar's back and home buttons.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class BrowseTests
    {
        /// <summary>The list rows on the screen, after their thumbnail: "counts | name | Latin name".</summary>
        static string[] Rows(string screen) =>
            screen.Split('\n').Where(l => Regex.IsMatch(l, @"^\[\d+\] <")).Select(l => l.Substring(l.IndexOf("> | ") + 4).Trim()).ToArray();

        [Fact]
        public void BrowsingAClassAnOrderAndAFamilyListsTheDatabaseAndBackStepsUpAgain()
        {
            using var phone = new PhoneRun();
            // Each row gives order, family and species counts before the names; for example,
            // Mammals has 3 orders, 5 families and 12 species.
            var classes = new[] { "3 O | 5 F | 12 S | Mammals | Mammalia", "3 O | 3 F | 8 S | Birds | Aves", "1 O | 4 F | 10 S | Amphibians | Amphibia" };
            Assert.Equal(classes, Rows(phone.Tap("OpenMainPage")));

            Assert.Equal(new[] { "4 F | 10 S | Frogs and toads | Anura" }, Rows(phone.Tap("Amphibia")));
            var families = new[] { "3 S | Tree frogs | Hylidae", "3 S | Poison dart frogs | Dendrobatidae", "2 S | Glass frogs | Centrolenidae", "2 S | True toads | Bufonidae" };
            Assert.Equal(families, Rows(phone.Tap("Anura")));
            // A locked species keeps its lock tag after Rows, because only the text up to the
            // first "> | " is cut: "<thumb> | <lock_image.png> | Name" becomes "<lock_image.png> |
            // Name".
            Assert.Equal(new[] { "Strawberry poison frog | Oophaga pumilio", "<lock_image.png> | Green and black poison dart frog | Dendrobates auratus",
                "<lock_image.png> | Golfodulcean poison frog | Phyllobates vittatus" }, Rows(phone.Tap("Dendrobatidae")));

            Assert.Equal(families, Rows(phone.Do("back")));
            // The info page opens over the family list, and Close must return to that same list.
            var info = phone.Tap("ic_info_white");
            Assert.Contains("(InfoPage)", info);
            Assert.Contains("This app contains 10 different species of Frogs and toads.", info);
            Assert.Contains("Opened: https://en.wikipedia.org/wiki/Frog", phone.Tap("en.wikipedia.org"));
            Assert.Equal(families, Rows(phone.Tap("Close")));

            Assert.Equal(new[] { "4 F | 10 S | Frogs and toads | Anura" }, Rows(phone.Do("back")));
            Assert.Equal(classes, Rows(phone.Do("back")));
            // Back at the top level of Browse leaves the tab current and the class list unchanged,
            // instead of leaving the page.
            var stays = phone.Do("back");
            Assert.Contains("tab Browse (current)", stays);
            Assert.Equal(classes, Rows(stays));
        }

        [Fact]
        public void SpeciesOfNoOwnedPackageShowALockAndGoWhenFullVersionThumbnailsAreOff()
        {
            using var phone = new PhoneRun();
            phone.Tap("OpenMainPage");
            phone.Tap("Amphibia");
            phone.Tap("Anura");
            Assert.Equal(new[] { "Red-eyed tree frog | Agalychnis callidryas", "<lock_image.png> | Masked tree frog | Smilisca phaeota",
                "<lock_image.png> | Hourglass tree frog | Dendropsophus ebraccatus" }, Rows(phone.Tap("Hylidae")));
            // The arrow button steps up one level, back to the family list, so the next family can
            // be tapped.
            phone.Tap("ic_keyboard_arrow_left_white");
            // A species with no common name shows its Latin name in both name columns.
            Assert.Contains("<lock_image.png> | Incilius coniferus | Incilius coniferus", Rows(phone.Tap("Bufonidae")));
            phone.Tap("ic_keyboard_arrow_left_white");

            // Turning this switch off hides locked species from the lists instead of showing them
            // with a lock.
            phone.Tap("menu Settings");
            Assert.Contains("switch off", phone.Tap("switch on"));
            // The family's count still reads 3 species, so the setting changes only what is
            // listed, not the counts.
            Assert.Contains("3 S | Tree frogs | Hylidae", Rows(phone.Do("back")));
            Assert.Equal(new[] { "Red-eyed tree frog | Agalychnis callidryas" }, Rows(phone.Tap("Hylidae")));
        }

        [Fact]
        public void TheBarsBackAndHomeStepUpAndBackOnAnotherTabReturnsToBrowse()
        {
            using var phone = new PhoneRun();
            phone.Tap("OpenMainPage");
            phone.Tap("Amphibia");
            phone.Tap("Anura");
            phone.Tap("Hylidae");
            Assert.Contains("3 S | Tree frogs | Hylidae", Rows(phone.Tap("ic_keyboard_arrow_left_white")));
            // Home jumps straight to the class list, from where Amphibia opens its orders again.
            Assert.Contains("1 O | 4 F | 10 S | Amphibians | Amphibia", Rows(phone.Tap("ic_home_white")));
            Assert.Equal(new[] { "4 F | 10 S | Frogs and toads | Anura" }, Rows(phone.Tap("Amphibia")));

            // Back pressed on another tab returns to Browse at the level Browse was left on, here
            // the orders of Amphibia.
            phone.Tap("tab Filter");
            var back = phone.Do("back");
            Assert.Contains("tab Browse (current)", back);
            Assert.Equal(new[] { "4 F | 10 S | Frogs and toads | Anura" }, Rows(back));
        }
    }
}
