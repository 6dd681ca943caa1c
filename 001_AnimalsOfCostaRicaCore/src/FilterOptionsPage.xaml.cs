/*
 * A Xamarin.Forms page where tapping a list cell toggles a filter entry in the page's
 * FilterViewModel. SelectFilter takes the tapped cell's FilterModel and uses its Type to pick the
 * Clase, Ordo or Familia lists. It calls AddToFilterList when the entry is unmarked and
 * RemoveFromFilterList when it is marked, then stores the returned label on the view model.
 */
namespace AnimalsOfCostaRica.Core
{
	using System;

	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FilterOptionsPage : ContentPage
	{
		public FilterOptionsPage()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Expects the sender to be a ViewCell bound to a FilterModel, and the page to be bound to
		/// a FilterViewModel.
		/// </summary>
		void SelectFilter(object sender, EventArgs args)
		{
			var cell = sender as ViewCell;
			var filter = cell.BindingContext as FilterModel;
			var viewModel = this.BindingContext as FilterViewModel;

			// Each case passes the selected list together with its full list of the same kind.
			switch (filter.Type)
			{
				case FilterOptionsPageType.Clase:
					if (!filter.Marked)
					{
						viewModel.ClassisSelectedFilterLabel = viewModel.AddToFilterList(filter, viewModel.ClassisSelectedFilterEntries, viewModel.ClassisFilterEntries);
					}
					else
					{
						viewModel.ClassisSelectedFilterLabel = viewModel.RemoveFromFilterList(filter, viewModel.ClassisSelectedFilterEntries, viewModel.ClassisFilterEntries);
					}
					break;
				case FilterOptionsPageType.Ordo:
					if (!filter.Marked)
					{
						viewModel.OrdoSelectedFilterLabel = viewModel.AddToFilterList(filter, viewModel.OrdoSelectedFilterEntries, viewModel.OrdoFilterEntries);
					}
					else
					{
						viewModel.OrdoSelectedFilterLabel = viewModel.RemoveFromFilterList(filter, viewModel.OrdoSelectedFilterEntries, viewModel.OrdoFilterEntries);
					}
					break;
				case FilterOptionsPageType.Familia:
					if (!filter.Marked)
					{
						viewModel.FamiliaSelectedFilterLabel = viewModel.AddToFilterList(filter, viewModel.FamiliaSelectedFilterEntries, viewModel.FamiliaFilterEntries);
					}
					else
					{
						viewModel.FamiliaSelectedFilterLabel = viewModel.RemoveFromFilterList(filter, viewModel.FamiliaSelectedFilterEntries, viewModel.FamiliaFilterEntries);
					}
					break;
				// Other filter types leave the view model unchanged.
				default:
					break;
			}
		}
	}
}
