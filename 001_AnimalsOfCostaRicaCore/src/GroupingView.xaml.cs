/*
 * Shows grouped cell models in a list view bound to a search view model, and lets callers swap in
 * a new list, which is applied on the main thread.
 */
using System.Collections.Generic;
using System.Threading;
using AnimalsOfCostaRica.Core.Models;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core {

	public partial class GroupingView : ContentView {
		public readonly IEnumerable<Grouping<FormattedString, CellModel>> List;

		public GroupingView(SearchViewModel vm, IEnumerable<Grouping<FormattedString, CellModel>> list) {
			InitializeComponent();

			// List keeps only the constructor's list, because SetListViewItems does not update it.
			listView.ItemsSource = List = list;
			BindingContext = vm;
		}

		public void SetListViewItems(IEnumerable<Grouping<FormattedString, CellModel>> list, CancellationToken token = default) {
			// A cancelled token throws here, while a null list just returns and leaves the shown
			// items as they are.
			if ((token != default && token.IsCancellationRequested) || list == null) {
				token.ThrowIfCancellationRequested();
				return;
			}

			Device.BeginInvokeOnMainThread(() => {
				listView.ItemsSource = list;
			});
		}
	}
}
