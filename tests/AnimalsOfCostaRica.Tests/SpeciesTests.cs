/*
 * Opens species pages offline and checks what each tab shows. OpenSpecies taps a class, an order,
 * a family and then a species, so each test starts on that species' page. The tests cover the
 * favourite toggle, the zoom view and its long-press overlay, and next/previous paging inside a
 * family. They also cover the lock notes for a species in no owned package and the distribution
 * map's region layers. One test turns a setting off and then reaches a species through search.
 */
using Xunit;

namespace AnimalsOfCostaRica.Tests
{
    public class SpeciesTests
    {
        /// <summary>Browse: a class, an order, a family, then the species' tabbed page. Offline, so the demo
        /// package's photos are not installed whether or not a server answers on its port.</summary>
        static PhoneRun OpenSpecies(string classis, string ordo, string familia, string species)
        {
            // Null root and server with "--no-network" give the installed default database and no
            // downloads.
            var phone = new PhoneRun(null, null, "--no-network");
            phone.Tap("OpenMainPage");
            phone.Tap(classis);
            phone.Tap(ordo);
            phone.Tap(familia);
            phone.Tap(species);
            return phone;
        }

        [Fact]
        public void ASpeciesOpensWithItsTabsPhotosAndToggleAndClosesBackToTheList()
        {
            using var phone = OpenSpecies("Amphibia", "Anura", "Hylidae", "Agalychnis callidryas");
            Assert.Contains("== Red-eyed tree frog ==", phone.Screen);
            Assert.Contains("Rotaugenlaubfrosch", phone.Screen);
            Assert.Contains("Hylidae (Tree frogs)", phone.Screen);
            Assert.Contains("Anura (Frogs and toads)", phone.Screen);
            // This species is in an owned package, so its details are not locked.
            Assert.DoesNotContain("Click to unlock", phone.Screen);

            phone.Tap("Favourite");
            Assert.Contains("<ic_star_green> | Favourite", phone.Screen);

            // The photo button is numbered one after the command's row, so the tap uses Number
            // plus one.
            var zoom = phone.Do("tap " + (phone.Number("OpenZoomViewCommand") + 1));
            Assert.Contains("(ImageZoomPage)", zoom);
            Assert.Contains("photo <Photo_86_mr.jpg>", zoom);
            Assert.Contains("photo <Photo_87_mr.jpg> (current)", zoom);
            Assert.Contains("photo <Photo_93_mr.jpg>", zoom);
            phone.Do("back");

            var details = phone.Tap("tab Details");
            Assert.Contains("It sleeps on leaves by day and lays its eggs above ponds.", details);

            // Closing returns to the family list, which now shows the favourite star set above.
            var list = phone.Tap("toolbar Close");
            Assert.Contains("(SearchPage)", list);
            Assert.Contains("Tree frogs", list);
            Assert.Contains("image ic_star_green", list);
        }

        [Fact]
        public void ASpeciesInNoOwnedPackageShowsTheLockAndCutNotes()
        {
            // Smilisca phaeota is in no owned package, so its text is cut short and the unlock
            // prompt appears.
            using var phone = OpenSpecies("Amphibia", "Anura", "Hylidae", "Smilisca phaeota");
            Assert.Contains("Click to unlock further details", phone.Screen);

            var details = phone.Tap("tab Details");
            Assert.Contains("A large brown tree frog...", details);
            Assert.DoesNotContain("Males call", details);
            Assert.Contains("Click to unlock further details", details);

            var distribution = phone.Tap("tab Distribution");
            Assert.DoesNotContain("_trans>", distribution);
            Assert.DoesNotContain("Recorded in the regions", distribution);
            Assert.Contains("Click to unlock distribution region details", distribution);

            // The unlock prompt leads to the package purchase page.
            Assert.Contains("(PackagePurchasePage)", phone.Tap("Click to unlock distribution region details"));
        }

        [Fact]
        public void NextAndPreviousWalkTheFamilyAndStopAtItsEnds()
        {
            // This is the family's last species in list order, so only Previous is offered.
            using var phone = OpenSpecies("Amphibia", "Anura", "Hylidae", "Dendropsophus ebraccatus");
            Assert.Contains("Previous", phone.Screen);
            Assert.DoesNotContain("Next", phone.Screen);

            var middle = phone.Tap("Previous");
            Assert.Contains("== Masked tree frog ==", middle);
            Assert.Contains("Next", middle);

            var first = phone.Tap("Previous");
            Assert.Contains("== Red-eyed tree frog ==", first);
            // The first species offers no Previous, and Next leads back to the middle species.
            Assert.DoesNotContain("Previous", first);

            Assert.Contains("== Masked tree frog ==", phone.Tap("Next"));
        }

        [Fact]
        public void TheSimilarTabKeepsAnOwnedSpeciesListedBeforeAnUnownedOneWhenFullVersionThumbnailsAreOff()
        {
            using var phone = new PhoneRun(null, null, "--no-network");
            phone.Tap("OpenMainPage");
            phone.Tap("menu Settings");
            // Taps the first switch currently on, turning that setting off before the search.
            phone.Tap("switch on");
            phone.Do("back");
            phone.Type("Enter name", "auratus");
            phone.Tap("thumb_Photo_121.jpg");

            // Oophaga pumilio (demo package, one of two photos) is shown; Phyllobates vittatus is not.
            var similar = phone.Tap("tab Similar");
            // Either of the demo species' two thumbnails may be the one shown.
            Assert.Matches("thumb_Photo_11[69].jpg", similar);
            Assert.DoesNotContain("thumb_Photo_126.jpg", similar);
        }

        [Fact]
        public void TheMapShowsTheLayersOfTheSpeciesRegionsOnly()
        {
            using var phone = OpenSpecies("Aves", "Psittaciformes", "Psittacidae", "Ara macao");
            var map = phone.Tap("tab Distribution");
            Assert.Contains("<layer_cr_NW_trans>", map);
            Assert.Contains("<layer_cr_SW_trans>", map);
            Assert.Contains("<layer_cr_PO_trans>", map);
            // The six other region layers must be absent; only the species' three regions are
            // drawn.
            foreach (var other in new[] { "NE", "NM", "CM", "SE", "SM", "AO" })
                Assert.DoesNotContain("<layer_cr_" + other + "_trans>", map);
            Assert.Contains("Ara macao can be found in all of the regions", map);
        }

        [Fact]
        public void TheLongPressOverlayShowsEachPhotosGenderPhotographerAndExif()
        {
            using var phone = OpenSpecies("Amphibia", "Anura", "Hylidae", "Agalychnis callidryas");
            phone.Tap("OpenZoomViewCommand");
            Assert.DoesNotContain("Photo Copyright", phone.Screen);

            // A long press on the photo's own number opens the overlay with gender, credit and
            // camera data.
            var male = phone.Do("hold " + phone.Number("Photo_86_mr.jpg"));
            Assert.Contains("Gender: Male ♂", male);
            Assert.Contains("Photo Copyright: Daniel Vargas", male);
            Assert.Contains("Camera Model: Sony ILCE-7RM3", male);
            Assert.Contains("ISO: 1600", male);

            // With the overlay open, tapping another photo shows that photo's data: notes here and
            // no camera model.
            var scanned = phone.Tap("Photo_87_mr.jpg");
            Assert.Contains("Gender: Female ♀", scanned);
            Assert.Contains("Photo Copyright: Sofía Mora", scanned);
            Assert.Contains("Photographed at night with a flash.", scanned);
            Assert.DoesNotContain("Camera Model", scanned);

            // A photo with no gender data shows no gender line but still lists its camera fields.
            var unknown = phone.Tap("Photo_93_mr.jpg");
            Assert.DoesNotContain("Gender:", unknown);
            Assert.Contains("Camera Model: Nikon D500", unknown);
            Assert.Contains("Flash: Flash fired", unknown);

            Assert.DoesNotContain("Photo Copyright", phone.Tap("close_button"));
        }
    }
}
