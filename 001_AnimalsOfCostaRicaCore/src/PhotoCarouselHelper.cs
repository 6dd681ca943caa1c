/*
 * Splits a map of image sources to species into carousel pages of four, filling each page's slots
 * in order. Species the user does not own are dropped unless full-version thumbnails are enabled,
 * and are flagged as not owned when kept. Example: six kept entries give one full page and a
 * second page holding the fifth and sixth. A page is closed either by filling its fourth slot or
 * by reaching the dictionary's last entry, recognized by its species value.
 */
using AnimalsOfCostaRica.Core.Models;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
	public static class PhotoCarouselHelper
	{
		public static List<PhotoCarouselContent> ToInfoCarouselContentList(this Dictionary<ImageSource, Species> dictionary)
		{
			List<PhotoCarouselContent> photoCarouselContentList = new List<PhotoCarouselContent>();
			PhotoCarouselContent photoCarouselContent = new PhotoCarouselContent();

			foreach (var entry in dictionary)
			{
				bool speciesNotOwned = !ModelHelper.IsSpeciesOwned(entry.Value);
				// Skipped entries take no slot, so the pages hold only entries that pass this
				// check.
				if (!Helpers.Settings.FullVersionThumbnails && speciesNotOwned)
					continue;

				// The cast to FileImageSource relies on an empty slot still holding the default
				// "nophoto" value.
				if (photoCarouselContent.FirstSpecies == null && ((FileImageSource)photoCarouselContent.FirstSpeciesPhotoPath).File.Equals("nophoto"))
				{
					photoCarouselContent.FirstSpecies = entry.Value;
					photoCarouselContent.FirstSpeciesPhotoPath = entry.Key;
					photoCarouselContent.FirstSpeciesNotOwned = speciesNotOwned;
				}
				else if (photoCarouselContent.SecondSpecies == null && ((FileImageSource)photoCarouselContent.SecondSpeciesPhotoPath).File.Equals("nophoto"))
				{
					photoCarouselContent.SecondSpecies = entry.Value;
					photoCarouselContent.SecondSpeciesPhotoPath = entry.Key;
					photoCarouselContent.SecondSpeciesNotOwned = speciesNotOwned;
				}
				else if (photoCarouselContent.ThirdSpecies == null && ((FileImageSource)photoCarouselContent.ThirdSpeciesPhotoPath).File.Equals("nophoto"))
				{
					photoCarouselContent.ThirdSpecies = entry.Value;
					photoCarouselContent.ThirdSpeciesPhotoPath = entry.Key;
					photoCarouselContent.ThirdSpeciesNotOwned = speciesNotOwned;
				}
				else if (photoCarouselContent.FourthSpecies == null && ((FileImageSource)photoCarouselContent.FourthSpeciesPhotoPath).File.Equals("nophoto"))
				{
					photoCarouselContent.FourthSpecies = entry.Value;
					photoCarouselContent.FourthSpeciesPhotoPath = entry.Key;
					photoCarouselContent.FourthSpeciesNotOwned = speciesNotOwned;

					photoCarouselContentList.Add(photoCarouselContent);
					photoCarouselContent = new PhotoCarouselContent();

					// Returning here when the last entry filled the fourth slot stops an empty
					// page from being added at the check below.
					if (dictionary.Last().Value == photoCarouselContentList.Last().FourthSpecies)
						return photoCarouselContentList;
				}

				// Reaching the last entry ends the loop with the current, possibly partial, page
				// added.
				if (entry.Value == dictionary.Last().Value)
				{
					photoCarouselContentList.Add(photoCarouselContent);
					return photoCarouselContentList;
				}
			}

			// Reached when the last entries were skipped: a partly filled page is still kept.
			if (photoCarouselContent.FirstSpecies != null)
				photoCarouselContentList.Add(photoCarouselContent);

			return photoCarouselContentList;
		}
	}
}
