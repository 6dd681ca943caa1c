/*
 * Shows a given grouped list of cells, with groups keyed by formatted strings, under a filter
 * listing view model as binding context.
 */
using AnimalsOfCostaRica.Core.Models;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailGroupingView : ContentView
	{
		public DetailGroupingView (FilterListingViewModel vm, System.Collections.Generic.IEnumerable<Grouping<FormattedString, CellModel>> list)
		{
			// Runs first so the XAML-defined listView exists before its items are set.
			InitializeComponent ();

            this.BindingContext = vm;
            listView.ItemsSource = list;
        }
	}
}
