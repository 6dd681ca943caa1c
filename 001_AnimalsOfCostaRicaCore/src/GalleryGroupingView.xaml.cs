/*
 * Shows grouped gallery items in a list view bound to a search view model, and lets later calls
 * replace the groups from any thread.
 */
using System.Collections.Generic;
using System.Threading;
using AnimalsOfCostaRica.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GalleryGroupingView : ContentView
    {
        /// <summary>
        /// Keeps the constructor's groups; SetListViewItems leaves it unchanged.
        /// </summary>
        public readonly IEnumerable<Grouping<FormattedString, GalleryModel>> List;

        public GalleryGroupingView(SearchViewModel vm, IEnumerable<Grouping<FormattedString, GalleryModel>> list)
        {
            InitializeComponent();
            listView.ItemsSource = List = list;
            BindingContext = vm;
        }

        public void SetListViewItems(IEnumerable<Grouping<FormattedString, GalleryModel>> list,
            CancellationToken token = default)
        {
            // With && binding tighter than ||, a cancelled token throws
            // OperationCanceledException; a null list otherwise just returns, keeping the current
            // items.
            if (token != default && token.IsCancellationRequested || list == null)
            {
                token.ThrowIfCancellationRequested();
                return;
            }

            // Queued on the main thread so background callers can replace the items.
            Device.BeginInvokeOnMainThread(() =>
            {
                listView.ItemsSource = list;
            });
        }
    }
}
