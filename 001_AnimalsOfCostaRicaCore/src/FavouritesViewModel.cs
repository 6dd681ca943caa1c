/*
 * Lists the species marked as favourite in Realm, grouped for display, and lets the user remove
 * entries or open one. RefreshContent reads the favourite ids, builds the groups with RemoveItem
 * as a callback, updates the two visibility flags and saves the ids to settings when they differ.
 * RemoveItem edits the groups in place and recomputes the flags. A tap opens a modal species pager
 * over every listed cell.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.ViewModels;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public class FavouritesViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        ObservableCollection<Grouping<FormattedString, CellModel>> list;
        public ObservableCollection<Grouping<FormattedString, CellModel>> List
        {
            get => list;
            set
            {
                if (Equals(List, value))
                {
                    return;
                }
                list = value;
                OnPropertyChanged();
            }
        }

        bool hasFavourites;
        public bool HasFavourites
        {
            get => hasFavourites;
            set
            {
                if (hasFavourites == value)
                {
                    return;
                }
                hasFavourites = value;
                OnPropertyChanged();
            }
        }

        bool hasNoFavourites;
        public bool HasNoFavourites
        {
            get => hasNoFavourites;
            set
            {
                if (hasNoFavourites == value)
                {
                    return;
                }
                hasNoFavourites = value;
                OnPropertyChanged();
            }
        }

        ICommand _itemClickedCommand;
        /// <summary>
        /// The command is created on first read and reused afterwards.
        /// </summary>
        public ICommand ItemClickedCommand => _itemClickedCommand ?? (_itemClickedCommand = new Command<CellModel>(ListViewItemClicked));

        public void RefreshContent()
        {
            string[] ids;
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
                ids = realm.All<Species>().Where(x => x.IsFavourite).ToList().Select(s => s.Id).ToArray();
            // RemoveItem is handed to the grouping builder as a callback; the ordered-id output is
            // discarded.
            List = new ObservableCollection<Grouping<FormattedString, CellModel>>(ids.SpeciesIdListToGroupingList(out _, RemoveItem));
            SetListVisibility();

            SaveFavouritedIds(ids);
        }

        void SaveFavouritedIds(string[] ids)
        {
            // Skips the write when nothing is favourited, so an empty result never clears the
            // stored ids, or when the lengths match and each stored id is in the new array: stored
            // [a, b] against new [b, a] is skipped, against [a, c] is written.
            if(ids.Length == 0 ||
               (ids.Length == Settings.FavouriteSpeciesIds.Length && Settings.FavouriteSpeciesIds.All(id => ids.Contains(id))))
            {
                return;
            }

            // The settings write runs on a thread-pool task that is not awaited.
            Task.Run(() => Settings.FavouriteSpeciesIds = ids);
        }

        void RemoveItem(CellModel model)
        {
            // If no group holds the cell, nothing changes.
            var group = List.FirstOrDefault(g => g.Contains(model));
            if(group == null)
            {
                return;
            }
            // A group losing its last cell is dropped whole, so no empty group stays in the list.
            if(group.Count == 1)
            {
                List.Remove(group);
            }
            else
            {
                group.Remove(model);
            }
            SetListVisibility();
        }

        void SetListVisibility()
        {
            // Exactly one of the two flags is true after this runs.
            HasFavourites = List.Count > 0;
            HasNoFavourites = !HasFavourites;
        }

        void ListViewItemClicked(CellModel cellItem)
        {
            var mainPage = (Application.Current.MainPage as NavigationPage).CurrentPage as MainPage;
            // If the first tab is not a SearchPage the tap is ignored.
            if(!(mainPage.Children[0] is SearchPage searchView))
            {
                return;
            }
            Navigate(async () => {
                // All groups are flattened in order, so the pager can move through every favourite
                // starting from the tapped cell.
                var tabbedPage = new TabbedModalNavigationPage(SpeciesTabbedPage.Build(cellItem, List.SelectMany(g => g).ToList()))
                {
                    BarBackgroundColor = Colors.NavigationBar,
                    BarTextColor = Color.White
                };
                await searchView.Navigation.PushModalAsync(tabbedPage, true);
            });
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
