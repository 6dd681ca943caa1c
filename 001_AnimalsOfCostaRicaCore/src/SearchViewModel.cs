/*
 * Drives the search tab: it shows a root class view and, once the user types three or more
 * characters, replaces it with a list of the species whose own names, or whose family, order or
 * class names, contain the text. Each search runs on a background task against the Realm database,
 * and every UI change is posted back to the main thread. A counter makes sure only the newest
 * search changes the screen. The chosen display mode (detailed list or thumbnail gallery) is
 * stored in Settings and rebuilds the current result when changed, and tapping a result opens a
 * modal page that can move through the species now on screen.
 */
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.ViewModels;
using FFImageLoading.Forms;
using PropertyChanged;
using Realms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AnimalsOfCostaRica.Core
{
    [SuppressMessage("ReSharper", "PrivateFieldCanBeConvertedToLocalVariable")]
    [SuppressMessage("ReSharper", "UnusedMethodReturnValue.Local")]
    public class SearchViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private ContentView _currentContent;
        public ContentView CurrentContent
        {
            get => _currentContent;
            set
            {
                if (Equals(_currentContent, value))
                {
                    return;
                }

                _currentContent = value;
                OnPropertyChanged(nameof(CurrentContent));
            }
        }

        private bool _isContentVisible;
        public bool IsContentVisible
        {
            get => _isContentVisible;
            set
            {
                if (_isContentVisible == value)
                {
                    return;
                }

                _isContentVisible = value;
                OnPropertyChanged(nameof(IsContentVisible));
            }
        }

        private bool _isNavigating;
        public bool IsNavigating
        {
            get => _isNavigating;
            set
            {
                if (_isNavigating == value)
                {
                    return;
                }

                _isNavigating = value;
                // Raising a change for SetViewModeCommand makes bindings read the property again,
                // and each read builds a new Command, so the view picks up a fresh command
                // whenever the navigation state changes.
                OnPropertyChanged(nameof(SetViewModeCommand));
                OnPropertyChanged(nameof(IsNavigating));
            }
        }

        /// <summary>
        /// Holds the root ClassisView added by the constructor; a too-short search text shows the
        /// last entry of this list again.
        /// </summary>
        public readonly IList<ContentView> ContentNavigationStack = new List<ContentView>();

        /// <summary>
        /// Counts the searches started; only the latest one shows its result.
        /// </summary>
        private int _searchCount;

        private bool _isViewModeBarVisible;
        public bool IsViewModeBarVisible
        {
            get => _isViewModeBarVisible;
            set
            {
                if (_isViewModeBarVisible == value)
                {
                    return;
                }

                _isViewModeBarVisible = value;
                OnPropertyChanged(nameof(IsViewModeBarVisible));
            }
        }

        private string _searchText;
        public string SearchText
        {
            get => _searchText;
            set
            {
                if (string.Equals(_searchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _searchText = value;
                // Raised for the same reason as in IsNavigating, so the mode command is fetched
                // again when the text changes.
                OnPropertyChanged(nameof(SetViewModeCommand));
                OnPropertyChanged(nameof(SearchText));
            }
        }

        private string _detailBtnImageSource;
        public string DetailBtnImageSource
        {
            get => _detailBtnImageSource;
            set
            {
                if (string.Equals(_detailBtnImageSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                _detailBtnImageSource = value;
                OnPropertyChanged(nameof(DetailBtnImageSource));
            }
        }

        private string _thumbBtnImageSource;
        public string ThumbBtnImageSource
        {
            get => _thumbBtnImageSource;
            set
            {
                if (string.Equals(_thumbBtnImageSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                _thumbBtnImageSource = value;
                OnPropertyChanged(nameof(ThumbBtnImageSource));
            }
        }

        /// <summary>
        /// Both properties build a new Command on every read rather than caching one.
        /// </summary>
        public Command<CellModel> ItemClickedCommand => new Command<CellModel>(ListViewItemClicked);
        public Command<GroupingViewMode> SetViewModeCommand => new Command<GroupingViewMode>(SetViewMode);

        public SearchViewModel()
        {
            var view = new ClassisView();

            // On iOS only, the root view's list is filled here as soon as it is built.
            if (Device.RuntimePlatform == Device.iOS)
            {
                ((ClassisViewModel)view.BindingContext).RefreshList();
            }

            ContentNavigationStack.Add(view);
            CurrentContent = ContentNavigationStack[0];

            // Sets the toolbar icons from the saved mode, so the highlighted button matches the
            // stored setting on start.
            SetBtnImageSource(Settings.SearchListingHasDetails ? GroupingViewMode.Details : GroupingViewMode.Thumbnails);

            IsContentVisible = true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Compares against the SearchText property, not the argument given to SearchTextChanged,
        /// lower-casing both sides. The name properties are found by reflection, so this works for
        /// any item type that has LatinName, EnName, DeName, EsName and FrName. Species are also
        /// matched on their five synonym properties, checked before the names. Example: a species
        /// with "Ocelot" in EnName matches the text "CELO", because both become lower case.
        /// </summary>
        private bool ContainsSearchText<T>(T item)
        {
            var txt = SearchText.ToLower();
            var type = item.GetType();

            if (type == typeof(Species))
            {
                if ((type.GetRuntimeProperty("LatinSynonyms")?.GetValue(item) as string).ToLower().Contains(txt) ||
                    (type.GetRuntimeProperty("EnSynonyms").GetValue(item) as string).ToLower().Contains(txt) ||
                    (type.GetRuntimeProperty("DeSynonyms").GetValue(item) as string).ToLower().Contains(txt) ||
                    (type.GetRuntimeProperty("EsSynonyms").GetValue(item) as string).ToLower().Contains(txt) ||
                    (type.GetRuntimeProperty("FrSynonyms").GetValue(item) as string).ToLower().Contains(txt))
                {
                    return true;
                }
            }

            return (type.GetRuntimeProperty("LatinName").GetValue(item) as string).ToLower().Contains(txt) ||
                   (type.GetRuntimeProperty("EnName").GetValue(item) as string).ToLower().Contains(txt) ||
                   (type.GetRuntimeProperty("DeName").GetValue(item) as string).ToLower().Contains(txt) ||
                   (type.GetRuntimeProperty("EsName").GetValue(item) as string).ToLower().Contains(txt) ||
                   (type.GetRuntimeProperty("FrName").GetValue(item) as string).ToLower().Contains(txt);
        }

        /// <summary>
        /// Runs on a background task and hides the content while it works; the views are built and
        /// shown on the main thread, and a search started later wins over an earlier one. Text
        /// needs at least three characters: "ab" restores the root view, and "abc" searches.
        /// </summary>
        public void SearchTextChanged(string searchText)
        {
            // Each call takes a new number; the main-thread callbacks below compare it with
            // _searchCount and do nothing when a later call has started. Example: typing "a",
            // "ab", "abc" quickly gives numbers 1, 2 and 3, and only call 3 sets the content and
            // clears IsNavigating.
            var search = ++_searchCount;
            IsNavigating = true;
            IsContentVisible = false;
            Task.Run(() =>
            {
                if (!string.IsNullOrWhiteSpace(searchText) && searchText.Length > 2)
                {
                    try
                    {
                        List<Grouping<FormattedString, CellModel>> groupingList = null;
                        // The Realm instance is opened inside the background task and disposed of
                        // before any UI work starts.
                        using (var realm = Realm.GetInstance(Constants.RealmConfig))
                        {
                            groupingList = ModelHelper.ToGroupingList(
                                realm.All<Classis>()
                                    .ToList()

                                    .OrderBy(x => x.Sorting)

                                    .SelectMany(classis => classis.OrdoList.OrderBy(x => x.Sorting))

                                    .SelectMany(ordo => ordo.FamiliaList.OrderBy(x => x.Sorting))

                                    .SelectMany(familia => familia.SpeciesList.OrderBy(x => x.Sorting))

                                    .Where(x => ContainsSearchText(x) ||
                                                ContainsSearchText(x.Familia) ||
                                                ContainsSearchText(x.Familia.Ordo) ||
                                                ContainsSearchText(x.Familia.Ordo.Classis)
                                          )

                                    .ToList());
                        }

                        // Wait blocks the background task until the view has been set, so the
                        // continuation that shows the content runs only after the new view is in
                        // place.
                        Device.InvokeOnMainThreadAsync(() =>
                        {
                            if (search != _searchCount)
                                return;

                            IsViewModeBarVisible = true;
                            if (Settings.SearchListingHasDetails)
                            {
                                // Builds the detailed list or the two-column gallery from the same
                                // result, depending on the stored mode.
                                CurrentContent = new GroupingView(this, groupingList);
                            }
                            else
                            {
                                CurrentContent = new GalleryGroupingView(this, ModelHelper.ToGalleryModelGrouping(groupingList));
                            }
                        }).Wait();
                    }
                    catch (Exception) {}
                }
                else
                {
                    Device.InvokeOnMainThreadAsync(() =>
                    {
                        if (search != _searchCount)
                            return;

                        IsViewModeBarVisible = false;
                        CurrentContent = ContentNavigationStack.Last();
                    }).Wait();
                }
            }).ContinueWith(x => Device.BeginInvokeOnMainThread(() =>
            {
                if (search != _searchCount)
                    return;

                IsNavigating = false;
                IsContentVisible = true;
            }));
        }

        private void SetViewMode(GroupingViewMode mode)
        {
            // Mode changes are ignored while a search is running.
            if (IsNavigating)
            {
                return;
            }

            if (mode == GroupingViewMode.Details)
            {
                Settings.SearchListingHasDetails = true;
                SetBtnImageSource(GroupingViewMode.Details);
            }
            else
            {
                Settings.SearchListingHasDetails = false;
                SetBtnImageSource(GroupingViewMode.Thumbnails);
            }

            // Runs the current text again so the result is rebuilt in the new mode; with fewer
            // than three characters this just shows the root view again.
            SearchTextChanged(SearchText);
        }

        private void SetBtnImageSource(GroupingViewMode mode)
        {
            // Marks one toolbar button active and the other inactive; any other mode value leaves
            // both icons as they are.
            if (mode == GroupingViewMode.Thumbnails)
            {
                DetailBtnImageSource = "icon_toolbar_details_inactive";
                ThumbBtnImageSource = "icon_toolbar_thumbs_active";
            }
            else if (mode == GroupingViewMode.Details)
            {
                DetailBtnImageSource = "icon_toolbar_details_active";
                ThumbBtnImageSource = "icon_toolbar_thumbs_inactive";
            }
        }

        private void ListViewItemClicked(CellModel searchItem)
        {
            if (searchItem == null)
            {
                return;
            }

            // The first child of the current MainPage must be the SearchPage; when it is not, the
            // tap does nothing.
            var parent = ((MainPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Children[0];

            if (!(parent is SearchPage searchView))
            {
                return;
            }

            Navigate(async () =>
                 {
                     // The page receives the tapped item together with the ids of every species
                     // now shown, in display order.
                     var page = new TabbedModalNavigationPage(SpeciesTabbedPage.Build(searchItem, GetCurrentSpeciesIds()))
                     {
                         BarBackgroundColor = Colors.NavigationBar,
                         BarTextColor = Color.White
                     };
                     await searchView.Navigation.PushModalAsync(page);
                 });
        }

        /// <summary>
        /// Picks the view type by its class name. Gallery rows hold up to two models each, so both
        /// are read from left to right. A detailed list yields its items directly, null entries
        /// skipped. Any other content, such as the root class view, gives an empty list.
        /// </summary>
        private IList<string> GetCurrentSpeciesIds()
        {
            var speciesIds = new List<string>();

            if (CurrentContent.GetType().Name == "GalleryGroupingView")
            {
                ((GalleryGroupingView)CurrentContent).List.ForEach(x =>
                {
                    x.ForEach(y =>
                    {
                        if (y.FirstModel != null)
                        {
                            speciesIds.Add(y.FirstModel.ObjectId);
                        }

                        if (y.SecondModel != null)
                        {
                            speciesIds.Add(y.SecondModel.ObjectId);
                        }
                    });
                });
            }
            else if (CurrentContent.GetType().Name == "GroupingView")
            {
                ((GroupingView)CurrentContent).List.ForEach(x =>
                {
                    x.ForEach(y =>
                    {
                        if (y != null)
                        {
                            speciesIds.Add(y.ObjectId);
                        }
                    });
                });
            }

            return speciesIds;
        }
    }
}
