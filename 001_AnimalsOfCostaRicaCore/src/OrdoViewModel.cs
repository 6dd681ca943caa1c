/*
 * Backs a list page of the Ordo records that belong to one Classis, loaded from Realm by the
 * parent id and sorted by their Sorting value. Navigation happens inside a content stack owned by
 * the SearchViewModel of the main page's first tab. Tapping an item pushes a FamiliaView, back
 * steps down one level, home trims the stack to its first entry, and info opens the parent Classis
 * details in a modal. The constructor sets ParentId before RefreshList reads it, and creates the
 * navigation bar gestures once.
 */
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.ViewModels;
using Realms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using PropertyChanged;





namespace AnimalsOfCostaRica.Core
{
    [AddINotifyPropertyChangedInterface]
    public class OrdoViewModel : BaseViewModel
    {
        #region Properties
        public string ParentId { get; set; }
        public ObservableCollection<CellModel> List { get; set; }

        #region Commands
        /// <summary>
        /// The expression body builds a new Command each time the property is read.
        /// </summary>
        public Command ItemClickedCommand => new Command<CellModel>(ListViewItemClicked) ;
        #endregion
        #endregion

        #region Constructor
        public OrdoViewModel(string parentId, string navbarTitle)
        {
            ParentId = parentId;
            RefreshList();
            NavigationBarTitle = navbarTitle;
            SetNavigationBarButtons();
        }
        #endregion

        #region Misc
        public string NavigationBarTitle { get; set; }
        public TapGestureRecognizer NavigationBarBackGesture { get; set; }
        public TapGestureRecognizer NavigationBarHomeGesture { get; set; }
        public TapGestureRecognizer NavigationBarInfoGesture { get; set; }

        /// <summary>
        /// Resolved once, when the class is first used. The navigation page's current page must be
        /// a MainPage whose first child is a SearchPage, and every OrdoViewModel shares this view
        /// and the view model below.
        /// </summary>
        private static readonly SearchPage searchView = ((MainPage)((NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage).Children[0] as SearchPage;
        private static readonly SearchViewModel searchViewModel = searchView.BindingContext as SearchViewModel;
        #endregion

        #region Methods
        public void RefreshList()
        {
            List<CellModel> cellModelList;
            using (var realm = Realm.GetInstance(Helpers.Constants.RealmConfig))
            {
                // If no Classis has this id, Find returns null and reading OrdoList throws. The
                // cell models are built inside the using block, while the Realm instance that
                // produced these objects is still open.
                List<Ordo> ordoList = realm.Find<Classis>(ParentId).OrdoList.OrderBy(x => x.Sorting).ToList();
                cellModelList = ModelHelper.ToCellModelList(ordoList);
            }
            // A new collection is assigned rather than the old one edited, so the attribute on the
            // class raises a change notification for List.
            List = new ObservableCollection<CellModel>(cellModelList);
        }

        private void SetNavigationBarButtons()
        {
            NavigationBarBackGesture = new TapGestureRecognizer();
            NavigationBarBackGesture.Command = new Command(NavigationBarBackClicked);
            NavigationBarHomeGesture = new TapGestureRecognizer();
            NavigationBarHomeGesture.Command = new Command(NavigationBarHomeClicked);
            NavigationBarInfoGesture = new TapGestureRecognizer();
            NavigationBarInfoGesture.Command = new Command(NavigationBarInfoClicked);
        }

        private void ListViewItemClicked(CellModel cellItem)
        {
            Navigate(() =>
            {
                string navbarTitle = ModelHelper.GetNameForCurrentLanguage(cellItem);
                var familiaView = new FamiliaView { BindingContext = new FamiliaViewModel(cellItem.ObjectId, navbarTitle) };
                // The view is appended to the shared stack before it is made current, so the back
                // button can find it by index.
                searchViewModel.ContentNavigationStack.Add(familiaView);
                searchViewModel.CurrentContent = familiaView;
            });
        }

        private void NavigationBarBackClicked()
        {
            Navigate(() =>
            {
                var currentContentIndex = searchViewModel.ContentNavigationStack.IndexOf(searchViewModel.CurrentContent);

                // Example: with the stack [search, ordo] and ordo current, the index is 1, so the
                // search entry becomes current and index 1 is removed. If the current view is not
                // in the stack, IndexOf gives -1 and the else branch runs.
                if (currentContentIndex > 0)
                {
                    // There is a view before the current view; Navigate to the last view and remove the current view from the NavigationStack
                    searchViewModel.CurrentContent = searchViewModel.ContentNavigationStack[currentContentIndex - 1];
                    searchViewModel.ContentNavigationStack.RemoveAt(currentContentIndex);
                }
                else
                {
                    // There is no view before the current view; Return to SearchPage
                    searchViewModel.CurrentContent = searchViewModel.ContentNavigationStack.Last();
                }

                // This runs after either branch, so the search fields are cleared on every back
                // tap.
                searchView.ClearSearchProperties();
            });
        }

        private void NavigationBarHomeClicked()
        {
            Navigate(() =>
            {
                searchViewModel.CurrentContent = searchViewModel.ContentNavigationStack[0];
                // Removing from the end down to index 1 keeps entry 0 and avoids shifting entries
                // that are still to be removed. With four entries it removes indexes 3, 2 and 1.
                for (int i = searchViewModel.ContentNavigationStack.Count - 1; i > 0; i--)
                    searchViewModel.ContentNavigationStack.RemoveAt(i);
            });
        }

        private void NavigationBarInfoClicked()
        {
            // The async lambda is wrapped as an Action, so Navigate cannot await the modal push.
            Navigate(new Action(async () =>
            {
                InfoViewModel infoViewContext;
                // The first list item is used to reach the parent Classis, so an empty List throws
                // here.
                using (var realm = Realm.GetInstance(Helpers.Constants.RealmConfig))
                    infoViewContext = new InfoViewModel(realm.Find<Ordo>(List[0].ObjectId).Classis.ToInfoModel());

                var infoView = new InfoPage { BindingContext = infoViewContext };
                TabbedModalNavigationPage modalNavigationPage = new TabbedModalNavigationPage(infoView)
                {
                    BarBackgroundColor = Colors.NavigationBar,
                    BarTextColor = Color.White
                };

                await searchView.Navigation.PushModalAsync(modalNavigationPage, true);
            }));
        }
        #endregion
    }
}
