/*
 * Backs a list of the species that belong to one family, read from a Realm database and shown as
 * an observable list of cell models. The constructor opens a Realm, queries species whose Familia
 * matches the parent id, subscribes for change notifications and fills List sorted by Sorting;
 * that Realm and subscription stay alive until Dispose. Navigation bar taps move within the
 * content navigation stack of the SearchViewModel, reached through the SearchPage held in static
 * fields, and dispose the view model that was current. Item taps and the info button push modal
 * tabbed pages over the search page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using Realms;
using AnimalsOfCostaRica.Core.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public class SpeciesViewModel : BaseViewModel, IDisposable, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<CellModel> List { get; set; }

        /// <summary>
        /// A new Command is built on each read of this property; it hands the tapped CellModel to
        /// ListViewItemClicked.
        /// </summary>
        public Command ItemClickedCommand => new Command<CellModel>(ListViewItemClicked);

        public string NavigationBarTitle { get; set; }

        public TapGestureRecognizer NavigationBarBackGesture { get; set; }
        public TapGestureRecognizer NavigationBarHomeGesture { get; set; }
        public TapGestureRecognizer NavigationBarInfoGesture { get; set; }
        
        /// <summary>
        /// Resolved once, when the type is first used, so the main page must already be a
        /// NavigationPage whose current page is a MainPage; the direct casts throw otherwise, and
        /// the "as" casts yield null if the first child or its binding context has another type.
        /// </summary>
        private static readonly SearchPage SearchView = (((MainPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Children[0] as SearchPage);
        private static readonly SearchViewModel SearchViewModel = SearchView.BindingContext as SearchViewModel;
        
        private readonly string _id = Guid.NewGuid().ToString();

        private string _parentId;

        // A subscription to the refresh mechanism of the DB.
        // In charge of detecting additions, editions and/or deletions on the DB
        private IDisposable _refreshSubscription;

        // The Realm that the subscribed collection lives in; it stays open until Dispose.
        private Realms.Realm _realm;

        public SpeciesViewModel(string parentId, string navbarTitle)
        {
            // Must be set before SetUpRefresh runs, because that query looks up the family by this
            // id.
            _parentId = parentId;
            NavigationBarTitle = navbarTitle;
            
            //Get items from Realm
            List = new ObservableCollection<CellModel>(SetUpRefresh().OrderBy(s => s.Sorting).ToCellModelList());
            SetNavigationBarButtons();
        }

        public void Dispose()
        {
            // The subscription is released before the Realm it belongs to is closed; the list is
            // cleared last.
            _refreshSubscription?.Dispose();
            _realm?.Dispose();
            List?.Clear();
        }

        /// <summary>
        /// Set up the refresh mechanisms
        /// </summary>
        private Realms.IRealmCollection<Species> SetUpRefresh()
        {
            // Kept in _realm so that the returned live collection and its subscription stay usable
            // after this method returns.
            var realm = _realm = Realms.Realm.GetInstance(Constants.RealmConfig);
            var familia = realm.Find<Familia>(_parentId);
            var result = realm.All<Species>()
                              .Where(s => s.Familia == familia)
                              .AsRealmCollection();
            
            // Unsubscribe from previous refresh subscription (if any)
            if (_refreshSubscription != null) _refreshSubscription.Dispose();

            // Subscribe for notifications
			_refreshSubscription = result.SubscribeForNotifications(RefreshList);
			// The same live collection feeds both the initial list and later notifications.
			return result;
        }

        /// <summary>
        /// Event triggered when the subscribed collection changes
        /// </summary>
        /// <param name="sender">the updated collection</param>
        /// <param name="changes">all the changes produced</param>
        /// <param name="error">any error produced</param>
        private void RefreshList(Realms.IRealmCollection<Species> sender, Realms.ChangeSet changes = null, Exception error = null)
        {
            // Only a change in count rebuilds the list: with 5 species, renaming one leaves 5
            // against 5 and nothing happens, while deleting one gives 4 against 5 and triggers a
            // rebuild.
            if (List != null && sender.Count == List.Count)
                return;
            
            // On error the list becomes empty instead of keeping stale rows; either way List is
            // replaced by a new instance rather than updated in place.
            List = error == null ? new ObservableCollection<CellModel>(sender.OrderBy(s => s.Sorting).ToCellModelList()) : new ObservableCollection<CellModel>();
        }

        /// <summary>
        /// Handles the navigation bar button action set
        /// </summary>
        private void SetNavigationBarButtons()
        {
            NavigationBarBackGesture = new TapGestureRecognizer
            {
                Command = new Command(NavigationBarBackClicked)
            };

            NavigationBarHomeGesture = new TapGestureRecognizer
            {
                Command = new Command(NavigationBarHomeClicked)
            };

            NavigationBarInfoGesture = new TapGestureRecognizer
            {
                Command = new Command(NavigationBarInfoClicked)
            };
        }

        /// <summary>
        /// Handler for button navigation to object
        /// </summary>
        private void ListViewItemClicked(CellModel cellItem)
        {
            Navigate(async () =>
            {
                // The loading dialog stays up until the modal push has completed, because disposal
                // happens only after the await.
                using (Acr.UserDialogs.UserDialogs.Instance.Loading())
                {
                    // The tapped cell is passed together with the full current list.
                    var tabbedPage = new TabbedModalNavigationPage(SpeciesTabbedPage.Build(cellItem, List))
                    {
                        BarBackgroundColor = Colors.NavigationBar,
                        BarTextColor = Color.White,
                    };
                    
                    await SearchView.Navigation.PushModalAsync(tabbedPage);
                }
            });
        }
        
        private void NavigationBarBackClicked()
        {
            Navigate(() =>
            {
                using var _ = Acr.UserDialogs.UserDialogs.Instance.Loading();
                var currentViewModel = SearchViewModel.CurrentContent.BindingContext as SpeciesViewModel;
                var currentContentIndex = SearchViewModel.ContentNavigationStack.IndexOf(SearchViewModel.CurrentContent);
                
                // With stack [A, B, C] and C current at index 2, B becomes current and C is
                // removed; at index 0, or -1 when the current content is not in the stack, the
                // last entry becomes current and nothing is removed.
                if (currentContentIndex > 0)
                {
                    SearchViewModel.CurrentContent = SearchViewModel.ContentNavigationStack[currentContentIndex - 1];
                    SearchViewModel.ContentNavigationStack.RemoveAt(currentContentIndex);
                }
                else
                {
                    SearchViewModel.CurrentContent = SearchViewModel.ContentNavigationStack.Last();
                }
                
                // Search state is cleared, then the view model that was current before the step is
                // disposed, closing its Realm.
                SearchView.ClearSearchProperties();
                currentViewModel?.Dispose();
            });
        }
        
        private void NavigationBarHomeClicked()
        {
            Navigate(() =>
            {
                using var _ = Acr.UserDialogs.UserDialogs.Instance.Loading();
                var currentViewModel = SearchViewModel.CurrentContent.BindingContext as SpeciesViewModel;
                SearchViewModel.CurrentContent = SearchViewModel.ContentNavigationStack[0];

                // Walks from the end down to index 1 so the root entry set as current above is
                // kept; with four entries, indices 3, 2 and 1 are removed.
                for (int i = SearchViewModel.ContentNavigationStack.Count - 1; i > 0; i--)
                {
                    SearchViewModel.ContentNavigationStack.RemoveAt(i);
                }
                
                currentViewModel?.Dispose();
            });
        }
        
        private void NavigationBarInfoClicked()
        {
            Navigate(async () =>
            {
                // A separate Realm is opened here and disposed only after the awaited push, so the
                // family data is read while it is open.
                using (var realm = Realms.Realm.GetInstance(Constants.RealmConfig))
                {
                    InfoViewModel viewModel = null;
                    
                    // The family comes from the first listed species when there is one; otherwise
                    // it is looked up by _parentId.
                    if (List.Any())
                    {
                        var objectId = List.FirstOrDefault().ObjectId;
                        viewModel = new InfoViewModel(realm.Find<Species>(objectId).Familia.ToInfoModel());
                    }
                    else if (!string.IsNullOrEmpty(_parentId))
                    {
                        viewModel = new InfoViewModel(realm.Find<Familia>(_parentId).ToInfoModel());
                    }

                    // When the list is empty and no parent id is set, no page is pushed.
                    if (viewModel != null)
                    {
                        var infoPage = new InfoPage { BindingContext = viewModel };
                        var navPage = new TabbedModalNavigationPage(infoPage)
                        {
                            BarBackgroundColor = Colors.NavigationBar,
                            BarTextColor = Color.White,
                        };
                    
                        await SearchView.Navigation.PushModalAsync(navPage);
                    }
                }
            });
        }
    }
}
