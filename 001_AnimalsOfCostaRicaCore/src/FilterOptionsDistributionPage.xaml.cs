/*
 * Tapping a distribution row toggles that filter in the page's FilterViewModel and updates the
 * label of selected filters. It then shows each region image whose StyleId matches the name of a
 * selected entry, hides the rest, and recomputes the species count.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;

namespace AnimalsOfCostaRica.Core
{
    public partial class FilterOptionsDistributionPage : ContentPage
    {
        /// <summary>
        /// Holds the region images in the order added; the loop in SelectFilter only sets their
        /// visibility, so the order has no effect.
        /// </summary>
        List<Image> regions;
        public FilterOptionsDistributionPage()
        {
            InitializeComponent();

            regions = new List<Image>();
            regions.Add(NW);
            regions.Add(NE);
            regions.Add(NM);
            regions.Add(CM);
            regions.Add(SW);
            regions.Add(SE);
            regions.Add(SM);
            regions.Add(PO);
            regions.Add(AO);
        }

        void SelectFilter(object sender, System.EventArgs args)
        {
            // The cast assumes the sender is a ViewCell bound to a FilterModel; any other sender
            // leaves filter null and the next line throws.
            FilterModel filter = (sender as ViewCell).BindingContext as FilterModel;
            FilterViewModel viewModel = BindingContext as FilterViewModel;

            // An unmarked filter is added and a marked one removed; either call returns the new
            // label text.
            if (!filter.Marked)
            {
                viewModel.DistributionSelectedFilterLabel = viewModel.AddToFilterList(filter, viewModel.DistributionSelectedFilterEntries, viewModel.DistributionFilterEntries);
            }
            else
            {
                viewModel.DistributionSelectedFilterLabel = viewModel.RemoveFromFilterList(filter, viewModel.DistributionSelectedFilterEntries, viewModel.DistributionFilterEntries);
            }

            foreach (Image region in regions)
            {
                // An image shows only when some selected entry's Name equals its StyleId, so with
                // nothing selected every region is hidden.
                if (viewModel.DistributionSelectedFilterEntries.Any(x => x.Name.Equals(region.StyleId)))
                {
                    region.IsVisible = true;
                }
                else
                {
                    region.IsVisible = false;
                }
            }

            // Runs last, after the selection changes.
            viewModel.SetSpeciesCount();
        }
    }
}
