/*
 * Presents one Species record on a details view. Notes are shown in full when any of the species'
 * packages is owned or has id "Package-1", and are cut to a five-word teaser otherwise. One
 * command toggles the Wikipedia history section, flipping the arrow image, the visibility and the
 * text together before raising OnWikipediaHistoryToggled. Another command pushes a modal purchase
 * page listing the store ids of the species' packages from the search page.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using AnimalsOfCostaRica.Core.Annotations;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.ViewModels;
using PropertyChanged;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class SpeciesDetailsViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved once when the type is initialized; it assumes the main page is a NavigationPage
        /// over a MainPage, and it is null if that page's first child is not a SearchPage.
        /// </summary>
        static readonly SearchPage SearchView = ((MainPage) ((NavigationPage) Application.Current.MainPage)
                                              .CurrentPage).Children[0] as SearchPage;

        readonly Species model;


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A package with id "Package-1" counts as owned even when its IsOwned flag is false.
        /// </summary>
        public bool IsOwned => model.PackageList.Any(p => p.IsOwned || p.Id.Equals("Package-1"));

        public string Notes => IsOwned ? model.EnNotes : NotOwnedNotes();

        public EventHandler OnWikipediaHistoryToggled { get; set; }

        public bool IsWikipediaHistoryVisible { get; set; }

        public bool HasWikipediaHistory => !string.IsNullOrWhiteSpace(model?.EnWikipediaHistory);

        public string WikipediaHistory { get; set; }

        public string WikipediaHistoryToggleImage { get; set; } = "ic_arrow_drop_down_white";

        public SpeciesDetailsViewModel(Species model)
        {
            this.model = model;
        }

        string NotOwnedNotes()
        {
            // Returns an empty teaser when there is no model or the notes are blank.
            if (model == null || string.IsNullOrWhiteSpace(model.EnNotes)) return string.Empty;

            var notesArray = model.EnNotes.Split(' ');

            if (notesArray.Count() >= 5)
                return notesArray[0] + " " + notesArray[1] + " " + notesArray[2] + " " + notesArray[3] + " " + notesArray[4] + "...";

            return string.Empty;
        }

        ICommand _showWikipediaHistoryCommand;

        public ICommand ShowWikipediaHistoryCommand
        {
            get
            {
                return _showWikipediaHistoryCommand ?? (_showWikipediaHistoryCommand = new Command(ToggleWikipediaHistoryVisibility));
            }
        }

        void ToggleWikipediaHistoryVisibility()
        {
            WikipediaHistoryToggleImage = WikipediaHistoryToggleImage.Equals("ic_arrow_drop_down_white")
                ? "ic_arrow_drop_up_white"
                : "ic_arrow_drop_down_white";

            // The image and the visibility flip together, so the arrow stays in step with the
            // section's state.
            IsWikipediaHistoryVisible = !IsWikipediaHistoryVisible;

            if (IsWikipediaHistoryVisible)
            {
                WikipediaHistory = model?.EnWikipediaHistory;
            }
            else
            {
                // Clearing the text when the section is hidden means it is read from the model
                // again on the next show.
                WikipediaHistory = null;
            }

            // OnWikipediaHistoryToggled must be assigned before this command executes.
            OnWikipediaHistoryToggled.Invoke(null, new EventArgs());
        }

        ICommand _openPackagePurchaseViewCommand;

        public ICommand OpenPackagePurchaseViewCommand
        {
            get
            {
                return _openPackagePurchaseViewCommand ?? (_openPackagePurchaseViewCommand = new Command(NavigateToPackagePurchase));
            }
        }

        void NavigateToPackagePurchase()
        {
            Navigate(async () =>
            {
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    // The purchase page receives the StoreId of every package linked to the
                    // species, in the model's order.
                    var nav = new NavigationPage(new PackagePurchasePage(model.PackageList.Select(package => package.StoreId).ToList()))
                    {
                        BarBackgroundColor = Colors.NavigationBar,
                        BarTextColor = Color.White
                    };

                    await SearchView.Navigation.PushModalAsync(nav, true);
                }
            });
        }
    }
}
