/*
 * Holds one carousel page of up to four species, each with a not-owned flag and an image source.
 * Each image source starts as the string "nophoto", which converts implicitly to a
 * FileImageSource; PhotoCarouselHelper treats a null species with that file as an empty slot.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
	public class PhotoCarouselContent
	{
		public Species FirstSpecies { get; set; }
		public bool FirstSpeciesNotOwned { get; set; }
		public Species SecondSpecies { get; set; }
		public bool SecondSpeciesNotOwned { get; set; }
		public Species ThirdSpecies { get; set; }
		public bool ThirdSpeciesNotOwned { get; set; }
		public Species FourthSpecies { get; set; }
		public bool FourthSpeciesNotOwned { get; set; }
		public ImageSource FirstSpeciesPhotoPath { get; set; } = "nophoto";
		public ImageSource SecondSpeciesPhotoPath { get; set; } = "nophoto";
		public ImageSource ThirdSpeciesPhotoPath { get; set; } = "nophoto";
		public ImageSource FourthSpeciesPhotoPath { get; set; } = "nophoto";
	}
}
