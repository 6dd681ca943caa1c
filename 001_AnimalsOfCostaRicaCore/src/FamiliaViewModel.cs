/*
 * Backs a screen listing the families under one order read from Realm, and drives in-page
 * navigation for the search tab. The constructor stores the parent id, loads the list, sets the
 * title and builds the navigation-bar gestures. Item taps, back and home all edit the search view
 * model's content stack and its current content, reached through two static fields shared by every
 * instance. The info button instead pushes a modal page. Each handler runs its work through
 * Navigate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.ViewModels;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public class FamiliaViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so the page is resolved once for all instances. It expects the main page to be a
        /// NavigationPage whose current page is a MainPage with a SearchPage as its first child;
        /// any other shape leaves a null that the next member access throws on.
        /// </summary>
        static readonly SearchPage searchView = ((Application.Current.MainPage as NavigationPage).CurrentPage as MainPage).Children[0] as SearchPage;
        /// <summary>
        /// The search page's binding context; its ContentNavigationStack and CurrentContent are the
        /// shared state the navigation handlers below change.
        /// </summary>
        static readonly SearchViewModel searchViewModel = searchView.BindingContext as SearchViewModel;

        public event PropertyChangedEventHandler PropertyChanged;

        string parentId;
        public string ParentId
        {
            get => parentId;
            set
            {
                if (string.Equals(parentId, value, StringComparison.Ordinal))
                {
                    return;
                }
                parentId = value;
                OnPropertyChanged();
            }
        }

        ObservableCollection<CellModel> list;
        public ObservableCollection<CellModel> List
        {
            get => list;
            set
            {
                // Compares against the getter, which returns the same field, so assigning the same
                // collection instance again raises no change.
                if (Equals(List, value))
                {
                    return;
                }
                list = value;
                OnPropertyChanged();
            }
        }

        string navigationBarTitle;
        public string NavigationBarTitle
        {
            get => navigationBarTitle;
            set
            {
                if (string.Equals(navigationBarTitle, value, StringComparison.Ordinal))
                {
                    return;
                }
                navigationBarTitle = value;
                OnPropertyChanged();
            }
        }

        TapGestureRecognizer navigationBarBackGesture;
        public TapGestureRecognizer NavigationBarBackGesture
        {
            get => navigationBarBackGesture;
            set
            {
                if (Equals(navigationBarBackGesture, value))
                {
                    return;
                }
                navigationBarBackGesture = value;
                OnPropertyChanged();
            }
        }

        TapGestureRecognizer navigationBarHomeGesture;
        public TapGestureRecognizer NavigationBarHomeGesture
        {
            get => navigationBarHomeGesture;
            set
            {
                if (Equals(navigationBarHomeGesture, value))
                {
                    return;
                }
                navigationBarHomeGesture = value;
                OnPropertyChanged();
            }
        }

        TapGestureRecognizer navigationBarInfoGesture;
        public TapGestureRecognizer NavigationBarInfoGesture
        {
            get => navigationBarInfoGesture;
            set
            {
                if (Equals(navigationBarInfoGesture, value))
                {
                    return;
                }
                navigationBarInfoGesture = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new Command is built on every read of this property.
        /// </summary>
        public Command ItemClickedCommand => new Command<CellModel>(ListViewItemClicked);

        public FamiliaViewModel(string parentId, string navbarTitle)
        {
            // ParentId must be set before RefreshList, which looks up the order by this id.
            ParentId = parentId;
            RefreshList();
            NavigationBarTitle = navbarTitle;
            SetNavigationBarButtons();
        }

        public void RefreshList()
        {
            List<CellModel> cellList = null;
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
            {
                // Finds the Ordo by ParentId and maps its families, sorted by Sorting ascending,
                // to cell models while the realm is still open; an id with no matching Ordo yields
                // null and the FamiliaList access throws.
                cellList = realm.Find<Ordo>(ParentId).FamiliaList.OrderBy(x => x.Sorting).ToCellModelList();
            }

            // Replaces the whole collection, so bindings see one List change instead of per-item
            // events.
            List = new ObservableCollection<CellModel>(cellList);
        }

        void SetNavigationBarButtons()
        {
            NavigationBarBackGesture = new TapGestureRecognizer();
            NavigationBarBackGesture.Command = new Command(NavigationBarBackClicked);

            NavigationBarHomeGesture = new TapGestureRecognizer();
            NavigationBarHomeGesture.Command = new Command(NavigationBarHomeClicked);

            NavigationBarInfoGesture = new TapGestureRecognizer();
            NavigationBarInfoGesture.Command = new Command(NavigationBarInfoClicked);
        }

        /// <summary>
        /// Pushes a new species view onto the shared stack and makes it current, passing the cell's
        /// ObjectId and its name in the current language.
        /// </summary>
        void ListViewItemClicked(CellModel cellItem)
        {
            Navigate(() => {
                var title = cellItem.GetNameForCurrentLanguage();
                var view = new SpeciesView();
                view.BindingContext = new SpeciesViewModel(cellItem.ObjectId, title);
                searchViewModel.ContentNavigationStack.Add(view);
                searchViewModel.CurrentContent = view;
            });
        }

        void NavigationBarBackClicked()
        {
            Navigate(() => {
                // With stack [A, B, C] and C current, the index is 2, so B becomes current and C
                // is removed. If the current view is first or absent (index 0 or -1), the last
                // entry becomes current and nothing is removed.
                var backNavigationIndex = searchViewModel.ContentNavigationStack.IndexOf(searchViewModel.CurrentContent);
                if(backNavigationIndex > 0)
                {
                    searchViewModel.CurrentContent = searchViewModel.ContentNavigationStack[backNavigationIndex - 1];
                    searchViewModel.ContentNavigationStack.RemoveAt(backNavigationIndex);
                }
                else
                {
                    searchViewModel.CurrentContent = searchViewModel.ContentNavigationStack.Last();
                }
                // Search properties are cleared after either branch.
                searchView.ClearSearchProperties();
            });
        }

        void NavigationBarHomeClicked()
        {
            Navigate(() => {
                // Home keeps only the first entry. Removing from the end down to index 1 keeps the
                // remaining indices valid; with a count of 4 it removes 3, 2, then 1.
                searchViewModel.CurrentContent = searchViewModel.ContentNavigationStack[0];
                for (var i = searchViewModel.ContentNavigationStack.Count - 1; i > 0; i--)
                {
                    searchViewModel.ContentNavigationStack.RemoveAt(i);
                }
            });
        }

        void NavigationBarInfoClicked()
        {
            Navigate(async () => {
                InfoPage page = null;
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    // The info shown is for the parent order, reached through the first family
                    // cell's Familia record, so List needs at least one item; ToInfoModel runs
                    // before the realm is disposed.
                    page = new InfoPage { BindingContext = new InfoViewModel(realm.Find<Familia>(List[0].ObjectId).Ordo.ToInfoModel()) };
                }
                var tabbedPage = new TabbedModalNavigationPage(page)
                {
                    BarBackgroundColor = Colors.NavigationBar,
                    BarTextColor = Color.White
                };
                // The modal is pushed animated on the search page's navigation.
                await searchView.Navigation.PushModalAsync(tabbedPage, true);
            });
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name when none is given.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
