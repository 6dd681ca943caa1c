/*
 * Presents where one species occurs. Each region property returns its own code when
 * model.Distribution contains it and an empty string otherwise. The legend is built from the Latin
 * name, and distribution notes are exposed only when present and when the species is owned. A
 * command pushes a modal purchase page listing the store ids of the species' packages from the
 * search page resolved at type initialization.
 */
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
    public class SpeciesDistributionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved once when the type is initialized; it is null if the main page's first child is
        /// not a SearchPage.
        /// </summary>
        static readonly SearchPage SearchView = ((MainPage) ((NavigationPage) Application.Current.MainPage)
                                              .CurrentPage).Children[0] as SearchPage;

        readonly Species model;

        public event PropertyChangedEventHandler PropertyChanged;

        string title => model?.LatinName;

        /// <summary>
        /// A package with id "Package-1" counts as owned even when its IsOwned flag is false.
        /// </summary>
        public bool IsOwned => model.PackageList.Any(p => p.IsOwned || p.Id.Equals("Package-1"));

        /// <summary>
        /// Example: when Distribution contains "NW", HasNW is "NW"; when it does not, HasNW is
        /// empty. These region properties need a non-null model.
        /// </summary>
        public string HasNW => model.Distribution.Contains("NW") ? "NW" : string.Empty;

        public string HasNE => model.Distribution.Contains("NE") ? "NE" : string.Empty;

        public string HasNM => model.Distribution.Contains("NM") ? "NM" : string.Empty;

        public string HasCM => model.Distribution.Contains("CM") ? "CM" : string.Empty;

        public string HasSW => model.Distribution.Contains("SW") ? "SW" : string.Empty;

        public string HasSE => model.Distribution.Contains("SE") ? "SE" : string.Empty;

        public string HasSM => model.Distribution.Contains("SM") ? "SM" : string.Empty;

        public string HasPO => model.Distribution.Contains("PO") ? "PO" : string.Empty;

        public string HasAO => model.Distribution.Contains("AO") ? "AO" : string.Empty;

        public string DistributionNotes => model?.EnDistributionNotes;

        /// <summary>
        /// Notes stay hidden for unowned species even when text exists.
        /// </summary>
        public bool HasDistributionNotes => !string.IsNullOrWhiteSpace(model?.EnDistributionNotes) && IsOwned;

        /// <summary>
        /// Example: with LatinName "Agalychnis callidryas", the legend reads "Agalychnis callidryas
        /// can be found in all of the regions highlighted…".
        /// </summary>
        public string Legend => (title + " can be found in all of the regions highlighted in green or blue on the map above.");

        public SpeciesDistributionViewModel(Species model)
        {
            this.model = model;
        }

        ICommand _openPackagePurchaseViewCommand;

        public ICommand OpenPackagePurchaseViewCommand =>
            _openPackagePurchaseViewCommand ?? (_openPackagePurchaseViewCommand = new Command(NavigateToPackagePurchase));

        void NavigateToPackagePurchase()
        {
            Navigate(async () =>
            {
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    // The purchase page receives the StoreId of every package linked to the
                    // species.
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
