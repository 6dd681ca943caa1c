/*
 * Shows a page defined in XAML, bound to a view model built from the given grouping mode and
 * species names.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public partial class FilterListingPage : ContentPage
    {
        public FilterListingPage(GroupingViewMode mode, List<string> species)
        {
            InitializeComponent();
            BindingContext = new FilterListingViewModel(mode, species);
        }
    }
}
