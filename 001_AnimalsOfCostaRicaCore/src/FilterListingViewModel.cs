/*
 * Shows species ids grouped either as detailed rows or as thumbnails, and opens species or class
 * info pages modally. The view mode is set by the constructor and by SetViewModeCommand; each
 * change stores the choice in Settings, swaps the toolbar icons and rebuilds Content from
 * _species. IsNavigating is raised during a rebuild and during each modal push, and both
 * navigation handlers ignore taps while it is set. _orderedSpecies, filled by the rebuild,
 * supplies the order the species pager follows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public class FilterListingViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        bool isNavigating;
        public bool IsNavigating
        {
            get => isNavigating;
            set
            {
                if (isNavigating == value)
                {
                    return;
                }
                isNavigating = value;
                OnPropertyChanged();
            }
        }

        string detailBtnImageSource;
        public string DetailBtnImageSource
        {
            get => detailBtnImageSource;
            set
            {
                if (string.Equals(detailBtnImageSource, value, StringComparison.Ordinal))
                {
                    return;
                }
                detailBtnImageSource = value;
                OnPropertyChanged();
            }
        }

        string thumbBtnImageSource;
        public string ThumbBtnImageSource
        {
            get => thumbBtnImageSource;
            set
            {
                if (string.Equals(thumbBtnImageSource, value, StringComparison.Ordinal))
                {
                    return;
                }
                thumbBtnImageSource = value;
                OnPropertyChanged();
            }
        }

        ContentView content;
        public ContentView Content
        {
            get => content;
            set
            {
                if (Equals(content, value))
                {
                    return;
                }
                content = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Ids supplied at construction; the field is never replaced.
        /// </summary>
        readonly List<string> _species;
        /// <summary>
        /// Written by SetContent on a background thread through its out parameter and read when
        /// opening a species; null until the first rebuild has run.
        /// </summary>
        List<string> _orderedSpecies;

        /// <summary>
        /// Each read builds a new command; both info commands share one handler.
        /// </summary>
        public Command<CellModel> OpenItemCommand => new Command<CellModel>(NavigateToSpeciesDetailPage);
        public Command<GroupingViewMode> SetViewModeCommand => new Command<GroupingViewMode>(SetViewMode);
        public Command<FormattedString> DetailInfoBtnCommand => new Command<FormattedString>(NavigateToInfoPage);
        public Command<FormattedString> ThumbInfoBtnCommand => new Command<FormattedString>(NavigateToInfoPage);

        public FilterListingViewModel(GroupingViewMode mode, List<string> species)
        {
            _species = species;

            // Initial set
            SetViewMode(mode);
        }

        /// <summary>
        /// async void, so neither the constructor nor the command waits: the constructor returns
        /// before Content exists.
        /// </summary>
        async void SetViewMode(GroupingViewMode mode)
        {
            // Raised on the caller's thread before the background work starts, so taps are ignored
            // until the rebuild finishes.
            IsNavigating = true;

            // The grouping is built off the UI thread; the bound properties change on the main
            // thread. Any mode other than Details is treated as Thumbnails.
            await Task.Run(() => {
                if (mode == GroupingViewMode.Details)
                {
                    Settings.FilterListingHasDetails = true;
                    Device.BeginInvokeOnMainThread(() => SetBtnImageSource(GroupingViewMode.Details));
                }
                else
                {
                    Settings.FilterListingHasDetails = false;
                    Device.BeginInvokeOnMainThread(() => SetBtnImageSource(GroupingViewMode.Thumbnails));
                }
                // Runs on the background thread; SetContent posts its own Content assignment to
                // the main thread.
                SetContent();

                // Cleared through the main thread, after the grouping has been built.
                Device.BeginInvokeOnMainThread(() => IsNavigating = false);
            });
        }

        void SetBtnImageSource(GroupingViewMode mode)
        {
            // Any other mode value leaves both icons unchanged.
            switch (mode)
            {
                case GroupingViewMode.Thumbnails:
                    DetailBtnImageSource = "icon_toolbar_details_inactive";
                    ThumbBtnImageSource = "icon_toolbar_thumbs_active";
                    break;
                case GroupingViewMode.Details:
                    DetailBtnImageSource = "icon_toolbar_details_active";
                    ThumbBtnImageSource = "icon_toolbar_thumbs_inactive";
                    break;
            }
        }

        async void NavigateToInfoPage(FormattedString key)
        {
            if (!IsNavigating)
            {
                IsNavigating = true;

                InfoViewModel viewModel = null;
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    // Drops the first two characters and the last one of the second span: a
                    // 7-character text keeps characters 2 through 5. The key must have at least
                    // two spans and that text at least three characters.
                    var classisLatinName = key.Spans[1].Text.Substring(2, key.Spans[1].Text.Length - 3);
                    // All Classis records are loaded into memory, then the first case-sensitive
                    // exact match on LatinName is taken.
                    viewModel = new InfoViewModel(realm.All<Classis>().ToList().FirstOrDefault(x => x.LatinName.Equals(classisLatinName)).ToInfoModel());
                }

                var page = new InfoPage();
                page.BindingContext = viewModel;
                var infoPage = new TabbedModalNavigationPage(page)
                {
                    BarBackgroundColor = Colors.NavigationBar,
                    BarTextColor = Color.White
                };
                // The flag is cleared only after the modal push completes, so repeated taps during
                // the animation are ignored.
                await (((Application.Current.MainPage as NavigationPage).CurrentPage as MainPage).Children[0] as SearchPage).Navigation.PushModalAsync(infoPage);
                IsNavigating = false;
            }
        }

        async void NavigateToSpeciesDetailPage(CellModel cellItem)
        {
            // Taps while navigating, or with no cell, are ignored.
            if (IsNavigating || cellItem == null)
            {
                return;
            }
            var page = ((Application.Current.MainPage as NavigationPage).CurrentPage as MainPage).Children[0] as SearchPage;
            // Returns before raising the flag, so a missing SearchPage never leaves IsNavigating
            // stuck true.
            if(page == null)
            {
                return;
            }
            IsNavigating = true;

            // _orderedSpecies gives the pager the same order the grouping shows.
            var speciesPage = new TabbedModalNavigationPage(SpeciesTabbedPage.Build(cellItem, _orderedSpecies))
            {
                BarBackgroundColor = Colors.NavigationBar,
                BarTextColor = Color.White
            };
            await page.Navigation.PushModalAsync(speciesPage);
            IsNavigating = false;
        }

        void SetContent()
        {
            // The out argument writes the field directly, so the order is updated before the view
            // is built.
            var cells = _species.SpeciesIdListToGroupingList(out _orderedSpecies);

            Device.BeginInvokeOnMainThread(() => {
                // Reads the setting SetViewMode wrote just before, so the view matches the chosen
                // mode; thumbnails need the groups converted to gallery models first.
                if (Settings.FilterListingHasDetails)
                {
                    Content = new DetailGroupingView(this, cells);
                }
                else
                {
                    Content = new ThumbGroupingView(this, cells.ToGalleryModelGrouping());
                }
            });
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
