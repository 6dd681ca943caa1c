/*
 * Checks the browse tab's name search while offline, with no root and no server given. Each test
 * types into the search box and reads the returned screen. Rows counts listed species by their
 * favourite-toggle command text, and Type replaces the earlier query. The tests cover the gallery
 * and details modes, paging through results, the three-character minimum and searches by family,
 * order or class name.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class SearchTests
    {
        const string SearchBox = "Enter name";

        /// <summary>
        /// Counts occurrences of the toggle command; in details mode the three tree frogs give 3,
        /// so each listed species carries one.
        /// </summary>
        static int Rows(string screen) => Regex.Matches(screen, "ToggleFavouriteCommand").Count;

        static PhoneRun BrowseTab()
        {
            // Null root and null server with "--no-network" give a phone that starts offline.
            var phone = new PhoneRun(null, null, "--no-network");
            phone.Tap("OpenMainPage");
            return phone;
        }

        [Fact]
        public void SearchingByNameListsTheMatchesInBothModesAndPagesThroughThem()
        {
            using var phone = BrowseTab();

            // Upper-case "TREE FROG" still matches the lower-case names, and the results open in
            // gallery mode.
            var gallery = phone.Type(SearchBox, "TREE FROG");
            Assert.Contains("icon_toolbar_thumbs_active", gallery);
            Assert.Contains("thumb_Photo_86.jpg", gallery);
            Assert.Contains("thumb_Photo_107.jpg", gallery);

            var details = phone.Tap("icon_toolbar_details");
            Assert.Contains("group: Amphibians (Amphibia)", details);
            Assert.Matches("Red-eyed tree frog(.|\n)*Masked tree frog(.|\n)*Hourglass tree frog", details);
            Assert.Equal(3, Rows(details));
            // The chosen details mode is kept as a preference, not only on screen.
            Assert.Equal("True", (string)phone.Preference("searchListingHasDetails"));

            Assert.Contains("== Red-eyed tree frog ==", phone.Tap("Red-eyed tree frog"));
            // A species opened from the results steps to the next result in list order.
            Assert.Contains("== Masked tree frog ==", phone.Tap("Next"));

            phone.Tap("Close");
            // An empty query leaves search mode: the class list returns and the toolbar is gone.
            var cleared = phone.Type(SearchBox, "");
            Assert.Contains("| Mammals | Mammalia", cleared);
            Assert.DoesNotContain("icon_toolbar", cleared);
        }

        [Fact]
        public void ASearchNeedsThreeCharacters()
        {
            using var phone = BrowseTab();
            phone.Type(SearchBox, "Swa");

            var three = phone.Tap("icon_toolbar_details");
            Assert.Contains("Yellow-throated toucan", three);
            Assert.Equal(1, Rows(three));

            // Two characters drop the results and bring back the class list, even after a
            // three-character search had shown rows.
            var two = phone.Type(SearchBox, "Sw");
            Assert.Equal(0, Rows(two));
            Assert.Contains("| Birds | Aves", two);
            Assert.DoesNotContain("icon_toolbar", two);
        }

        [Fact]
        public void AFamilyOrderOrClassNameListsAllItsSpecies()
        {
            using var phone = BrowseTab();
            phone.Type(SearchBox, "Dendrobatidae");

            var family = phone.Tap("icon_toolbar_details");
            Assert.Equal(3, Rows(family));
            Assert.Contains("Strawberry poison frog", family);
            Assert.Contains("Golfodulcean poison frog", family);

            // Typing a new query replaces the previous one's results; the order search lists two
            // species.
            var order = phone.Type(SearchBox, "Trogoniformes");
            Assert.Equal(2, Rows(order));
            Assert.Contains("Resplendent quetzal", order);

            // A lower-case class name matches all ten amphibians.
            var classis = phone.Type(SearchBox, "amphibia");
            Assert.Equal(10, Rows(classis));
            Assert.Contains("Cane toad", classis);
        }
    }
}
