/*
 * Checks the Filter tab. Choosing classes, orders, families and distribution regions narrows the
 * match count shown on a button, and that button opens the matching species. OnFilterTab starts
 * the app on a fresh root and opens the tab. Choose opens a filter's option list, taps each option
 * and goes back, returning the Filter tab's screen. A lower level offers only what the level above
 * allows, choosing every option turns a filter back to Any, and with no matches the button is
 * disabled.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class FilterTests
    {
        static PhoneRun OnFilterTab()
        {
            var phone = new PhoneRun();
            phone.Tap("OpenMainPage");
            phone.Tap("tab Filter");
            return phone;
        }

        /// <summary>Opens a filter's option list, taps the given options and goes back to the Filter tab.</summary>
        static string Choose(PhoneRun phone, string filter, params string[] options)
        {
            phone.Tap(filter);
            foreach (var option in options)
                phone.Tap(option);
            // Going back from the option list returns to the Filter tab, and that screen is
            // returned so the caller can check the filter line and the count.
            return phone.Do("back");
        }

        [Fact]
        public void AClassAndARegionListTheirMatchesWhichOpenTheSpeciesAndTheClassInfo()
        {
            using var phone = OnFilterTab();
            // With no filter set, all 30 species match: 12 mammals, 8 birds and 10 amphibians.
            Assert.Contains("button \"Show 30 matches\"", phone.Screen);

            Choose(phone, "Classis:", "Amphibians");
            phone.Tap("Ordo:");
            Assert.Contains("Frogs and toads", phone.Screen);
            Assert.DoesNotContain("Parrots", phone.Screen);
            phone.Do("back");
            var filter = Choose(phone, "Distribution Regions:", "NW");
            // The count of one is worded in the singular, as "1 match".
            Assert.Contains("button \"Show 1 match\"", filter);

            phone.Tap("Show 1 match");
            // The listing fills in after opening, so the test waits for a thumbnail, and the
            // current screen becomes the failure message.
            Assert.True(phone.WaitFor("thumb_Photo_135.jpg"), phone.Screen);
            Assert.Contains("group: Amphibians (Amphibia)", phone.Screen);
            Assert.Contains("== Cane toad ==", phone.Tap("thumb_Photo_135.jpg"));
            phone.Do("back");
            Assert.Contains("== Amphibians ==", phone.Tap("ic_info_white"));
            phone.Do("back");

            // Close keeps the chosen filters; only Clear all filters resets each of them to Any.
            Assert.Contains("Distribution Regions: | NW", phone.Tap("toolbar Close"));
            var cleared = phone.Tap("Clear all filters");
            Assert.Contains("Classis: | Any", cleared);
            Assert.Contains("Distribution Regions: | Any", cleared);
            Assert.Contains("button \"Show 30 matches\"", cleared);
        }

        [Fact]
        public void EachLevelOffersOnlyWhatTheLevelAboveChoseAndChoosingAllIsAnyAgain()
        {
            using var phone = OnFilterTab();

            // Several chosen classes are shown comma-separated.
            Assert.Contains("Classis: | Amphibians, Birds", Choose(phone, "Classis:", "Amphibians", "Birds"));
            phone.Tap("Ordo:");
            Assert.Contains("Parrots", phone.Screen);
            Assert.DoesNotContain("Primates", phone.Screen);
            phone.Tap("Frogs and toads");
            phone.Do("back");
            phone.Tap("Familia:");
            Assert.Contains("Glass frogs", phone.Screen);
            Assert.DoesNotContain("Toucans", phone.Screen);
            // Choosing only Frogs and toads as the order leaves its 10 species, so the birds drop
            // out even though Birds is still chosen as a class.
            Assert.Contains("button \"Show 10 matches\"", phone.Do("back"));

            // Adding Mammals makes all three classes chosen, which the filter shows as Any, with
            // the full count.
            var all = Choose(phone, "Classis:", "Mammals");
            Assert.Contains("Classis: | Any", all);
            Assert.Contains("button \"Show 30 matches\"", all);
        }

        [Fact]
        public void ASpeciesInSeveralChosenRegionsMatchesOnceAndTheMapShowsThoseRegions()
        {
            using var phone = OnFilterTab();

            phone.Tap("Distribution Regions:");
            phone.Tap("NW");
            // Each chosen region is drawn as its own map layer; unchosen ones such as NE are not.
            var map = phone.Tap("PO");
            Assert.Contains("<layer_cr_NW_trans>", map);
            Assert.Contains("<layer_cr_PO_trans>", map);
            Assert.DoesNotContain("<layer_cr_NE_trans>", map);
            // The 12 counts distinct species, including those found in both regions.
            Assert.Contains("button \"Show 12 matches\"", phone.Do("back"));

            phone.Tap("Show 12 matches");
            phone.WaitFor("icon_toolbar_details_inactive");
            phone.Tap("icon_toolbar_details_inactive");
            Assert.True(phone.WaitFor("Tursiops truncatus"), phone.Screen);
            // The macaw lives in both chosen regions yet is listed once.
            Assert.Single(Regex.Matches(phone.Screen, "Ara macao"));
            // Each listed species has one favourite toggle, so 12 toggles means 12 rows.
            Assert.Equal(12, Regex.Matches(phone.Screen, "ToggleFavouriteCommand").Count);
            Assert.DoesNotContain("Panthera onca", phone.Screen);
        }

        [Fact]
        public void NoMatchesCannotBeOpenedUntilAFilterIsCleared()
        {
            using var phone = OnFilterTab();

            Choose(phone, "Classis:", "Amphibians");
            var none = Choose(phone, "Distribution Regions:", "PO");
            // No amphibian lives in region PO, so the button reads No matches and is disabled.
            Assert.Contains("button \"No matches\" (disabled)", none);

            // Tapping the disabled button leaves the app on the FilterPage.
            Assert.Contains("(FilterPage)", phone.Tap("No matches"));
            Assert.Contains("button \"Show 30 matches\"", phone.Tap("Clear all filters"));
            Assert.Contains("(FilterListingPage)", phone.Tap("Show 30 matches"));
        }
    }
}
