/*
 * Shows the species marked as seen in the Realm database as a grouped list, flips a pair of flags
 * that switch between the list and an empty state, and saves the seen ids to Settings.
 * RefreshContent rebuilds the list from the database. Removing an item changes only the in-memory
 * list. Tapping an item opens a modal page that can move through every species in the list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.ViewModels;
using FFImageLoading.Forms;
using PropertyChanged;
using Realms;
namespace AnimalsOfCostaRica.Core
{
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class SeenViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<Grouping<FormattedString, CellModel>> _list;
        public ObservableCollection<Grouping<FormattedString, CellModel>> List
        {
            get => _list;
            set
            {
                if (Equals(List, value))
                {
                    return;
                }

                _list = value;
                OnPropertyChanged(nameof(List));
            }
        }

        private bool _hasSeens;
        /// <summary>
        /// HasSeens and HasNoSeens are always set together by SetListVisibility and are always
        /// opposites.
        /// </summary>
        public bool HasSeens
        {
            get => _hasSeens;
            set
            {
                if (_hasSeens == value)
                {
                    return;
                }

                _hasSeens = value;
                OnPropertyChanged(nameof(HasSeens));
            }
        }

        private bool _hasNoSeens;
        public bool HasNoSeens
        {
            get => _hasNoSeens;
            set
            {
                if (_hasNoSeens == value)
                {
                    return;
                }

                _hasNoSeens = value;
                OnPropertyChanged(nameof(HasNoSeens));
            }
        }


        private ICommand _itemClickedCommand;
        /// <summary>
        /// Created on first read and then reused.
        /// </summary>
        public ICommand ItemClickedCommand => _itemClickedCommand ?? (_itemClickedCommand = new Command<CellModel>(ListViewItemClicked));

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void RefreshContent()
        {
            string[] newIds;
            // The HasSeen filter runs as a Realm query; ToList brings the matches into memory
            // before their ids are selected.
            using (var realm = Realm.GetInstance(Constants.RealmConfig))
                newIds = realm
                    .All<Species>()
                    .Where(x => x.HasSeen)
                    .ToList()
                    .Select(s => s.Id)
                    .ToArray();

            List = new ObservableCollection<Grouping<FormattedString, CellModel>>
                (ModelHelper.SpeciesIdListToGroupingList(newIds, out _, null, RemoveItem));

            SetListVisibility();
            SaveSeenIds(newIds);
        }

        private static void SaveSeenIds(string[] ids)
        {
            // Skips saving when no species are seen or when the stored ids hold the same set, in
            // any order. Example: stored [a, b] and new [b, a] skips, and new [a, c] saves. As a
            // result an empty list never overwrites the stored ids.
            if (ids.Length == 0 || ids.Length == Settings.SeenSpeciesIds.Length && Settings.SeenSpeciesIds.All(id => ids.Contains(id)))
            {
                return;
            }

            Task.Run(() => Settings.SeenSpeciesIds = ids);
        }

        private void RemoveItem(CellModel model)
        {
            // A group with only the given model left is removed whole, so no empty group header
            // stays on screen.
            var group = List.FirstOrDefault(g => g.Contains(model));

            if (group == null)
            {
                return;
            }

            if (group.Count == 1)
            {
                List.Remove(group);
            }
            else
            {
                group.Remove(model);
            }

            SetListVisibility();
         }

        private void SetListVisibility()
        {
            HasSeens = List.Count > 0;
            HasNoSeens = !HasSeens;
        }

        private void ListViewItemClicked(CellModel cellItem)
        {
            var parent = ((MainPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Children[0];

            if (!(parent is SearchPage searchView))
            {
                return;
            }

            Navigate(async () =>
                {
                    // Hands over every cell in the list, flattened in display order, so the modal
                    // can move across all seen species.
                    var page = new TabbedModalNavigationPage(SpeciesTabbedPage.Build(cellItem, List.SelectMany(g => g).ToList()))
                    {
                        BarBackgroundColor = Colors.NavigationBar,
                        BarTextColor = Color.White
                    };
                    await searchView.Navigation.PushModalAsync(page, true);
                });
        }
    }
}
