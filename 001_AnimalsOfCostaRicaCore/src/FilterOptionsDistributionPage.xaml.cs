using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;

namespace AnimalsOfCostaRica.Core
{
    public partial class FilterOptionsDistributionPage : ContentPage
    {
        List<Image> regions;
        public FilterOptionsDistributionPage()
        {
            InitializeComponent();

            // Holds the XAML overlay images, which exist only after InitializeComponent.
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

        void selectFilter(object sender, System.EventArgs args)
        {
            FilterModel m = (sender as ViewCell).BindingContext as FilterModel;
            FilterViewModel vm = BindingContext as FilterViewModel;

            if (!m.Marked)
            {
                // Marked is read before the add or remove call, so it reflects the state prior to
                // this tap.
                vm.DistributionSelectedFilterLabel = vm.AddToFilterList(m, vm.DistributionSelectedFilterEntries, vm.DistributionFilterEntries);
            }
            else
            {
                vm.DistributionSelectedFilterLabel = vm.RemoveFromFilterList(m, vm.DistributionSelectedFilterEntries, vm.DistributionFilterEntries);
            }

            // Rebuilds every overlay from the selected list after each tap, so hiding or showing
            // one region never depends on its previous state.
            foreach (Image region in regions)
            {
                // Matches on StyleId, so each overlay's StyleId in the XAML must equal the filter
                // entry Name exactly; an overlay whose id matches no entry stays hidden.
                if (vm.DistributionSelectedFilterEntries.Any(x => x.Name.Equals(region.StyleId)))
                {
                    region.IsVisible = true;
                }
                else
                {
                    region.IsVisible = false;
                }
            }

            vm.SetSpeciesCount();
        }
    }
}
