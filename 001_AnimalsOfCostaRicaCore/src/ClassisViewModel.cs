/*
 * Shows the Classis records from Realm as an observable CellModel list ordered by Sorting. Tapping
 * an item builds an OrdoView for that record. The view is pushed onto the search view model's
 * content stack and shown there. RefreshList must run before List holds anything.
 */
using System;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.ViewModels;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms.Internals;
using System.Collections.Generic;
using Realms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AnimalsOfCostaRica.Core
{
    public class ClassisViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        ObservableCollection<CellModel> _list;
        public ObservableCollection<CellModel> List
        {
            get => _list;
            set
            {
                // Only a different collection instance raises the notification. Reassigning the
                // same instance is ignored.
                if (Equals(List, value)) return;
                _list = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(List)));
            }
        }

        public Command ItemClickedCommand
        {
            get
            {
                // Each read creates a new Command that wraps ListViewItemClicked.
                return new Command<CellModel>(ListViewItemClicked);
            }
        }

        private void ListViewItemClicked(CellModel cellItem)
        {
            Navigate(() =>
            {
                // The localized name and the record's ObjectId both go to the OrdoViewModel.
                var name = ModelHelper.GetNameForCurrentLanguage(cellItem);

                var ordoView = new OrdoView
                {
                    BindingContext = new OrdoViewModel(cellItem.ObjectId, name)
                };

                // This depends on a fixed page structure: a NavigationPage whose current page is a
                // MainPage, whose first child is bound to a SearchViewModel.
                var searchViewModel = ((MainPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Children[0].BindingContext as SearchViewModel;
                
                // The view is recorded on the navigation stack and also made the visible content.
                searchViewModel.ContentNavigationStack.Add(ordoView);
                searchViewModel.CurrentContent = ordoView;
            });
        }

        public void RefreshList()
        {
            // If anything fails while loading or converting, the empty catch leaves List as it
            // was.
            try
            {
                List<CellModel> cellModelItems;
                // The conversion to CellModel happens inside the using block, before the Realm
                // instance is disposed.
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    cellModelItems = realm.All<Classis>()
                                            .OrderBy(x => x.Sorting)
                                            .ToList()
                                            .ToCellModelList();
                }

                // Assigning through the setter raises PropertyChanged, so bound views pick up the
                // new list.
                List = new ObservableCollection<CellModel>(cellModelItems);

            }
            catch (Exception)
            {

            }
        }
    }
}
