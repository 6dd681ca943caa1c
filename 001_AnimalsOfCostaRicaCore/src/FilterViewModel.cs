/*
 * Builds a cascading species filter from the Realm taxonomy: classes narrow the orders offered,
 * orders narrow the families, and the selected families feed nine distribution-region entries.
 * Each level keeps a full entry list with a marked "Any" entry at index 0, a selected list holding
 * the chosen non-Any entries (all of them when "Any" is chosen), and a display label.
 * SetUpOrdoFilter, SetUpFamiliaFilter and SetUpDistributionFilter each rebuild their level and
 * every level below it, ending in SetSpeciesCount, which sets the Show Matches text, colours and
 * the Clear All visibility; SetUpClassisFilter does not cascade, so callers follow it with
 * SetUpOrdoFilter. When Helpers.Settings.FullVersionThumbnails is false, counts and the final list
 * keep only species for which ModelHelper.IsPackageInstalled is true. ListFilteredSpecies turns
 * the selected families and regions into species ids and pushes a listing page modally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using FFImageLoading;
using FFImageLoading.Forms;
using PropertyChanged;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    [SuppressMessage("ReSharper", "NotAccessedField.Local")]
    [AddINotifyPropertyChangedInterface]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class FilterViewModel : INotifyPropertyChanged
    {
        #region Public Properties

        /// <summary>
        /// Guards ListFilteredSpecies against starting a second navigation; set before the
        /// background work begins and cleared on the main thread afterwards.
        /// </summary>
        public bool IsNavigating
        {
            get => isNavigating;
            set
            {
                if (isNavigating == value) return;

                isNavigating = value;
                HandlePropertyChanged(nameof(IsNavigating));
            }
        }

        /// <summary>
        /// Chosen class entries, never including "Any"; when "Any" is chosen it holds every class
        /// entry, in Sorting order after a rebuild. SetUpOrdoFilter joins on it by Id to pick the
        /// orders it offers.
        /// </summary>
        public List<FilterModel> ClassisSelectedFilterEntries
        {
            get => classisSelectedFilterEntries;
            set
            {
                // Equals on two lists compares references, so assigning a new list always
                // notifies, while adding to or clearing the current list raises nothing.
                if (Equals(ClassisSelectedFilterEntries, value)) return;

                classisSelectedFilterEntries = value;
                // Also raises a change for ClearAllCommand so bindings re-read it; the getter
                // hands back the same cached Command each time.
                HandlePropertyChanged(nameof(ClearAllCommand));
                HandlePropertyChanged(nameof(ClassisSelectedFilterEntries));
            }
        }

        /// <summary>
        /// Every class entry for display: "Any" at index 0, then the classes sorted by label.
        /// AddToFilterList and RemoveFromFilterList rely on "Any" sitting at index 0.
        /// </summary>
        public List<FilterModel> ClassisFilterEntries
        {
            get => classisFilterEntries;
            set
            {
                if (Equals(ClassisFilterEntries, value)) return;

                classisFilterEntries = value;
                HandlePropertyChanged(nameof(ClearAllCommand));
                HandlePropertyChanged(nameof(ClassisFilterEntries));
            }
        }

        /// <summary>
        /// Set to "Any" by every rebuild of the class level.
        /// </summary>
        public string ClassisSelectedFilterLabel
        {
            get => classisSelectedFilterLabel;
            set
            {
                if (classisSelectedFilterLabel == value) return;

                classisSelectedFilterLabel = value;
                HandlePropertyChanged(nameof(ClassisSelectedFilterLabel));
            }
        }

        /// <summary>
        /// Same pattern as the class level, limited to orders of the selected classes;
        /// SetUpFamiliaFilter joins on it by Id.
        /// </summary>
        public List<FilterModel> OrdoSelectedFilterEntries
        {
            get => ordoSelectedFilterEntries;
            set
            {
                if (Equals(OrdoSelectedFilterEntries, value)) return;

                ordoSelectedFilterEntries = value;
                HandlePropertyChanged(nameof(ClearAllCommand));
                HandlePropertyChanged(nameof(OrdoSelectedFilterEntries));
            }
        }

        /// <summary>
        /// Order entries with "Any" first and the rest sorted by label.
        /// </summary>
        public List<FilterModel> OrdoFilterEntries
        {
            get => ordoFilterEntries;
            set
            {
                if (Equals(OrdoFilterEntries, value)) return;

                ordoFilterEntries = value;
                HandlePropertyChanged(nameof(ClearAllCommand));
                HandlePropertyChanged(nameof(OrdoFilterEntries));
            }
        }

        public string OrdoSelectedFilterLabel
        {
            get => ordoSelectedFilterLabel;
            set
            {
                if (ordoSelectedFilterLabel == value) return;

                ordoSelectedFilterLabel = value;
                HandlePropertyChanged(nameof(OrdoSelectedFilterLabel));
            }
        }

        /// <summary>
        /// Chosen family entries; SetUpDistributionFilter, SetSpeciesCount and ListFilteredSpecies
        /// all join on it, so it alone decides which families are searched.
        /// </summary>
        public List<FilterModel> FamiliaSelectedFilterEntries
        {
            get => familiaSelectedFilterEntries;
            set
            {
                if (Equals(FamiliaSelectedFilterEntries, value)) return;

                familiaSelectedFilterEntries = value;
                HandlePropertyChanged(nameof(ClearAllCommand));
                HandlePropertyChanged(nameof(FamiliaSelectedFilterEntries));
            }
        }

        /// <summary>
        /// Family entries with "Any" first and the rest sorted by label.
        /// </summary>
        public List<FilterModel> FamiliaFilterEntries
        {
            get => familiaFilterEntries;
            set
            {
                if (Equals(FamiliaFilterEntries, value)) return;

                familiaFilterEntries = value;
                HandlePropertyChanged(nameof(ClearAllCommand));
                HandlePropertyChanged(nameof(FamiliaFilterEntries));
            }
        }

        public string FamiliaSelectedFilterLabel
        {
            get => familiaSelectedFilterLabel;
            set
            {
                if (familiaSelectedFilterLabel == value) return;

                familiaSelectedFilterLabel = value;
                HandlePropertyChanged(nameof(FamiliaSelectedFilterLabel));
            }
        }

        /// <summary>
        /// Chosen region entries; all nine when "Any" is chosen, a state the count checks detect as
        /// Count equal to DistributionFilterEntries.Count - 1.
        /// </summary>
        public List<FilterModel> DistributionSelectedFilterEntries
        {
            get => distributionSelectedFilterEntries;
            set
            {
                if (Equals(DistributionSelectedFilterEntries, value)) return;

                distributionSelectedFilterEntries = value;
                HandlePropertyChanged(nameof(ClearAllCommand));
                HandlePropertyChanged(nameof(DistributionSelectedFilterEntries));
            }
        }

        /// <summary>
        /// "Any" followed by the nine regions in the fixed order set in SetUpDistributionFilter;
        /// this list is not sorted.
        /// </summary>
        public List<FilterModel> DistributionFilterEntries
        {
            get => distributionFilterEntries;
            set
            {
                if (Equals(DistributionFilterEntries, value)) return;

                distributionFilterEntries = value;
                HandlePropertyChanged(nameof(ClearAllCommand));
                HandlePropertyChanged(nameof(DistributionFilterEntries));
            }
        }

        public string DistributionSelectedFilterLabel
        {
            get => distributionSelectedFilterLabel;
            set
            {
                if (distributionSelectedFilterLabel == value) return;

                distributionSelectedFilterLabel = value;
                HandlePropertyChanged(nameof(DistributionSelectedFilterLabel));
            }
        }

        /// <summary>
        /// Set per platform in the constructor: dark grey on Android, transparent on iOS.
        /// </summary>
        public Color ClearAllBackgroundColor
        {
            get => clearAllBackgroundColor;
            set
            {
                if (clearAllBackgroundColor == value) return;

                clearAllBackgroundColor = value;
                HandlePropertyChanged(nameof(ClearAllBackgroundColor));
            }
        }

        /// <summary>
        /// SetFinalSpeciesCount shows it when the count is 0 or 1 or when any level is narrowed.
        /// </summary>
        public bool IsClearAllVisible
        {
            get => isClearAllVisible;
            set
            {
                if (isClearAllVisible == value) return;

                isClearAllVisible = value;
                HandlePropertyChanged(nameof(IsClearAllVisible));
            }
        }

        /// <summary>
        /// Changed only through the three colour helpers and the constructor.
        /// </summary>
        public Color ShowMatchesBackgroundColor
        {
            get => showMatchesBackgroundColor;
            set
            {
                if (showMatchesBackgroundColor == value) return;

                showMatchesBackgroundColor = value;
                HandlePropertyChanged(nameof(ShowMatchesBackgroundColor));
            }
        }

        public Color ShowMatchesTextColor
        {
            get => showMatchesTextColor;
            set
            {
                if (showMatchesTextColor == value) return;

                showMatchesTextColor = value;
                HandlePropertyChanged(nameof(ShowMatchesTextColor));
            }
        }

        /// <summary>
        /// Set false only when the count is 0, which disables Show Matches.
        /// </summary>
        public bool ShowMatchesIsEnabled
        {
            get => showMatchesIsEnabled;
            set
            {
                if (showMatchesIsEnabled == value) return;

                showMatchesIsEnabled = value;
                HandlePropertyChanged(nameof(ShowMatchesIsEnabled));
            }
        }

        public string ShowMatchesTextLabel
        {
            get => showMatchesTextLabel;
            set
            {
                if (showMatchesTextLabel == value) return;

                showMatchesTextLabel = value;
                HandlePropertyChanged(nameof(ShowMatchesTextLabel));
            }
        }

        /// <summary>
        /// One flag per distribution region, using the same codes as the region entries; each
        /// starts true and ResetMapLayers sets all nine back to true after every distribution
        /// rebuild.
        /// </summary>
        public bool HasNW
        {
            get => hasNW;
            set
            {
                if (hasNW == value) return;

                hasNW = value;
                HandlePropertyChanged(nameof(HasNW));
            }
        }

        public bool HasNE
        {
            get => hasNE;
            set
            {
                if (hasNE == value) return;

                hasNE = value;
                HandlePropertyChanged(nameof(HasNE));
            }
        }

        public bool HasNM
        {
            get => hasNM;
            set
            {
                if (hasNM == value) return;

                hasNM = value;
                HandlePropertyChanged(nameof(HasNM));
            }
        }

        public bool HasCM
        {
            get => hasCM;
            set
            {
                if (hasCM == value) return;

                hasCM = value;
                HandlePropertyChanged(nameof(HasCM));
            }
        }

        public bool HasSW
        {
            get => hasSW;
            set
            {
                if (hasSW == value) return;

                hasSW = value;
                HandlePropertyChanged(nameof(HasSW));
            }
        }

        public bool HasSE
        {
            get => hasSE;
            set
            {
                if (hasSE == value) return;

                hasSE = value;
                HandlePropertyChanged(nameof(HasSE));
            }
        }

        public bool HasSM
        {
            get => hasSM;
            set
            {
                if (hasSM == value) return;

                hasSM = value;
                HandlePropertyChanged(nameof(HasSM));
            }
        }

        public bool HasPO
        {
            get => hasPO;
            set
            {
                if (hasPO == value) return;

                hasPO = value;
                HandlePropertyChanged(nameof(HasPO));
            }
        }

        public bool HasAO
        {
            get => hasAO;
            set
            {
                if (hasAO == value) return;

                hasAO = value;
                HandlePropertyChanged(nameof(HasAO));
            }
        }

        /// <summary>
        /// Created on first read and cached; runs ClearAllFilters.
        /// </summary>
        public ICommand ClearAllCommand => clearAllCommand ??= new Command(ClearAllFilters);

        /// <summary>
        /// Runs ListFilteredSpecies, which returns at once while IsNavigating is set.
        /// </summary>
        public ICommand ShowMatchesCommand => showMatchesCommand ??= new Command(ListFilteredSpecies);

        #endregion

        #region Local Fields

        /// <summary>
        /// Realm instance opened by the constructor on its own thread; ListFilteredSpecies opens a
        /// separate instance because a Realm instance is bound to the thread that opened it.
        /// </summary>
        private readonly Realm Realm;
        /// <summary>
        /// All classes, loaded once in the constructor; every filter level is built by walking this
        /// list, so the set of classes is fixed for the view model's life.
        /// </summary>
        private readonly List<Classis> ClassisList;
        /// <summary>
        /// Totals for each level's "Any" entry, recomputed on every rebuild of that level.
        /// </summary>
        private int classisSpeciesCount;
        private int ordoSpeciesCount;
        private int familiaSpeciesCount;
        /// <summary>
        /// Count last passed to SetFinalSpeciesCount.
        /// </summary>
        private int finalSpeciesCount;
        private bool isNavigating;
        /// <summary>
        /// Starts enabled; SetSpeciesCount, reached through the constructor's cascade, sets it
        /// again.
        /// </summary>
        private bool showMatchesIsEnabled = true;
        private bool hasNW = true;
        private bool hasNE = true;
        private bool hasNM = true;
        private bool hasCM = true;
        private bool hasSW = true;
        private bool hasSE = true;
        private bool hasSM = true;
        private bool hasPO = true;
        private bool hasAO = true;
        private List<FilterModel> classisSelectedFilterEntries;
        private List<FilterModel> classisFilterEntries;
        private string classisSelectedFilterLabel;
        private List<FilterModel> ordoSelectedFilterEntries;
        private List<FilterModel> ordoFilterEntries;
        private string ordoSelectedFilterLabel;
        private List<FilterModel> familiaSelectedFilterEntries;
        private List<FilterModel> familiaFilterEntries;
        private string familiaSelectedFilterLabel;
        private List<FilterModel> distributionSelectedFilterEntries;
        private List<FilterModel> distributionFilterEntries;
        private string distributionSelectedFilterLabel;
        private Color clearAllBackgroundColor;
        private bool isClearAllVisible;
        private Color showMatchesBackgroundColor;
        private Color showMatchesTextColor;
        private string showMatchesTextLabel;
        private ICommand clearAllCommand;
        private ICommand showMatchesCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// Loads the classes, then builds every level: SetUpClassisFilter fills the class lists
        /// that SetUpOrdoFilter joins on, and SetUpOrdoFilter cascades through families, regions
        /// and the species count, so these two calls must stay in this order.
        /// </summary>
        public FilterViewModel()
        {
            // Realm
            Realm = Realm.GetInstance(Helpers.Constants.RealmConfig);
            ClassisList = Realm.All< Classis>().ToList();

            SetUpClassisFilter();
            SetUpOrdoFilter();

            // These run after the cascade, so they override whatever SetFinalSpeciesCount chose
            // for Clear All visibility and the Show Matches text colour.
            IsClearAllVisible = false;
            ShowMatchesTextColor = Colors.TextGrey;

            CrossPlatform.Run(
                android: () =>
                {
                    ClearAllBackgroundColor = Colors.DarkGrey;
                    ShowMatchesBackgroundColor = Colors.DarkGrey;
                },
                ios: () =>
                {
                    ClearAllBackgroundColor = Color.Transparent;
                    ShowMatchesBackgroundColor = Color.Transparent;
                });
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Builds the class level from ClassisList and resets it to "Any" with every class
        /// selected. It does not touch the lower levels.
        /// </summary>
        private void SetUpClassisFilter()
        {
            // Without the full version only species whose package is installed count; the same
            // split recurs at every level and in ListFilteredSpecies.
            if (!Helpers.Settings.FullVersionThumbnails)
            {
                // Sums species over every class, order and family; two families of 4 and 6 species
                // with 3 not installed give 10 with the full version and 7 without.
                classisSpeciesCount = (from classis in ClassisList
                                       from ordo in classis.OrdoList
                                       from familia in ordo.FamiliaList
                                       select familia.SpeciesList.Where(ModelHelper.IsPackageInstalled).ToList()).Select(x => x.Count)
                    .Sum();
            }
            else
            {
                classisSpeciesCount = (from classis in ClassisList
                                       from ordo in classis.OrdoList
                                       from familia in ordo.FamiliaList
                                       select familia.SpeciesList).Select(x => x.Count).Sum();
            }

            // The same level code goes on every entry built here, "Any" included.
            var type = (int)FilterType.Classis;

            // The "Any" entry has a null id, so it never matches a join on Id, and it starts
            // marked.
            var classisAnyEntry = new FilterModel(
                id: null,
                filterLabel: "Any",
                numOfSpecies: classisSpeciesCount,
                type: type,
                isMarked: true,
                distributionRegionLabel: "");

            var classisEntries = new List<FilterModel>
            {
                classisAnyEntry
            };

            // Walks classes in Sorting order; the selected list below keeps this order.
            foreach (var classis in ClassisList.OrderBy(x => x.Sorting))
            {
                var classisName = ModelHelper.GetNameForCurrentLanguage(classis);

                int classisNumberOfSpecies;
                if (!Helpers.Settings.FullVersionThumbnails)
                    classisNumberOfSpecies =
                        (from ordo in classis.OrdoList
                         from familia in ordo.FamiliaList
                         select familia.SpeciesList.Where(ModelHelper.IsPackageInstalled).ToList()).Select(x => x.Count).Sum();
                else
                    classisNumberOfSpecies =
                        (from ordo in classis.OrdoList
                         from familia in ordo.FamiliaList
                         select familia.SpeciesList).Select(x => x.Count).Sum();

                classisEntries.Add(new FilterModel(
                    id: classis.Id,
                    filterLabel: classisName,
                    numOfSpecies: classisNumberOfSpecies,
                    type: type,
                    isMarked: false,
                    distributionRegionLabel: ""));
            }

            // Selects every entry except "Any", which is still first because it was added before
            // the loop. The list is assigned before it is filled, so its change notification sees
            // it empty.
            ClassisSelectedFilterEntries = new List<FilterModel>();
            foreach (var model in classisEntries)
            {
                if (model != classisEntries.First())
                    ClassisSelectedFilterEntries.Add(model);
            }

            // Sorts by label, then moves "Any" back to index 0, where the add and remove methods
            // expect it.
            classisEntries = classisEntries.OrderBy(x => x.FilterLabel).ToList();
            classisEntries.Remove(classisAnyEntry);
            classisEntries.Insert(0, classisAnyEntry);

            ClassisFilterEntries = classisEntries;
            ClassisSelectedFilterLabel = classisEntries[0].FilterLabel;
        }

        /// <summary>
        /// Rebuilds the order level from the orders of the selected classes, selects them all, and
        /// cascades into SetUpFamiliaFilter.
        /// </summary>
        public void SetUpOrdoFilter()
        {
            // Deferred query: it runs again for the count and for the loop, each time against the
            // current ClassisSelectedFilterEntries. Classes whose id is not selected drop out of
            // the join.
            var joinedClassisAndOrdo =
                from classis in ClassisList
                join model in ClassisSelectedFilterEntries on classis.Id equals model.Id
                from ordo in classis.OrdoList
                select ordo;

            if (!Helpers.Settings.FullVersionThumbnails)
            {
                ordoSpeciesCount = (from ordo in joinedClassisAndOrdo
                                    from familia in ordo.FamiliaList
                                    select familia.SpeciesList.Where(ModelHelper.IsPackageInstalled).ToList()).Select(x => x.Count)
                    .Sum();
            }
            else
            {
                ordoSpeciesCount = (from ordo in joinedClassisAndOrdo
                                    from familia in ordo.FamiliaList
                                    select familia.SpeciesList).Select(x => x.Count).Sum();
            }

            var type = (int)FilterType.Ordo;

            // Its count covers only the orders of the selected classes, not the whole database.
            var ordoAnyEntry = new FilterModel(
                id: null,
                filterLabel: "Any",
                numOfSpecies: ordoSpeciesCount,
                type: type,
                isMarked: true,
                distributionRegionLabel: "");

            var ordoEntries = new List<FilterModel>
            {
                ordoAnyEntry
            };

            // Orders are walked in Sorting order, so the selected list keeps that order while the
            // display list is re-sorted by label.
            foreach (var ordo in joinedClassisAndOrdo.OrderBy(x => x.Sorting))
            {
                var ordoName = ModelHelper.GetNameForCurrentLanguage(ordo);

                int ordoNumberOfSpecies;
                if (!Helpers.Settings.FullVersionThumbnails)
                    ordoNumberOfSpecies =
                        (from familia in ordo.FamiliaList
                         select familia.SpeciesList.Where(ModelHelper.IsPackageInstalled).ToList()).Select(x => x.Count).Sum();
                else
                    ordoNumberOfSpecies =
                        (from familia in ordo.FamiliaList
                         select familia.SpeciesList).Select(x => x.Count).Sum();

                ordoEntries.Add(new FilterModel(
                    id: ordo.Id,
                    filterLabel: ordoName,
                    numOfSpecies: ordoNumberOfSpecies,
                    type: type,
                    isMarked: false,
                    distributionRegionLabel: ""));
            }

            OrdoSelectedFilterEntries = new List<FilterModel>();
            foreach (var model in ordoEntries)
            {
                if (model != ordoEntries.First())
                    OrdoSelectedFilterEntries.Add(model);
            }

            ordoEntries = ordoEntries.OrderBy(x => x.FilterLabel).ToList();
            ordoEntries.Remove(ordoAnyEntry);
            ordoEntries.Insert(0, ordoAnyEntry);

            OrdoFilterEntries = ordoEntries;
            OrdoSelectedFilterLabel = ordoEntries[0].FilterLabel;

            // Rebuilding orders resets families, regions and the count, so any earlier family or
            // region choice is lost.
            SetUpFamiliaFilter();
        }

        /// <summary>
        /// Rebuilds the family level from the families of the selected orders, selects them all,
        /// and cascades into SetUpDistributionFilter.
        /// </summary>
        public void SetUpFamiliaFilter()
        {
            // Walks every class and order but keeps only orders whose id is in
            // OrdoSelectedFilterEntries; like the order query it is re-run on each enumeration.
            var joinedOrdoAndFamilia =
                from classis in ClassisList
                from ordo in classis.OrdoList
                join model in OrdoSelectedFilterEntries on ordo.Id equals model.Id
                from familia in ordo.FamiliaList
                select familia;

            if (!Helpers.Settings.FullVersionThumbnails)
            {
                familiaSpeciesCount = (from familia in joinedOrdoAndFamilia
                                       select familia.SpeciesList.Where(ModelHelper.IsPackageInstalled).ToList()).Select(x => x.Count)
                    .Sum();
            }
            else
            {
                familiaSpeciesCount = (from familia in joinedOrdoAndFamilia
                                       select familia.SpeciesList).Select(x => x.Count).Sum();
            }

            var type = (int)FilterType.Familia;

            var familiaAnyEntry = new FilterModel(
                id: null,
                filterLabel: "Any",
                numOfSpecies: familiaSpeciesCount,
                type: type,
                isMarked: true,
                distributionRegionLabel: "");

            var familiaEntries = new List<FilterModel>
            {
                familiaAnyEntry
            };

            foreach (var familia in joinedOrdoAndFamilia.OrderBy(x => x.Sorting))
            {
                var familiaName = ModelHelper.GetNameForCurrentLanguage(familia);

                int familiaNumberOfSpecies;
                // A single family needs no nesting, so this counts straight on its species list.
                if (!Helpers.Settings.FullVersionThumbnails)
                    familiaNumberOfSpecies = familia.SpeciesList.Count(ModelHelper.IsPackageInstalled);
                else
                    familiaNumberOfSpecies = familia.SpeciesList.Count;

                familiaEntries.Add(new FilterModel(
                    id: familia.Id,
                    filterLabel: familiaName,
                    numOfSpecies: familiaNumberOfSpecies,
                    type: type,
                    isMarked: false,
                    distributionRegionLabel: ""));
            }

            // Every family is selected, so the distribution level and the count start from all
            // families of the selected orders.
            FamiliaSelectedFilterEntries = new List<FilterModel>();
            foreach (var model in familiaEntries)
            {
                if (model != familiaEntries.First())
                    FamiliaSelectedFilterEntries.Add(model);
            }

            familiaEntries = familiaEntries.OrderBy(x => x.FilterLabel).ToList();
            familiaEntries.Remove(familiaAnyEntry);
            familiaEntries.Insert(0, familiaAnyEntry);

            FamiliaFilterEntries = familiaEntries;
            FamiliaSelectedFilterLabel = familiaEntries[0].FilterLabel;

            SetUpDistributionFilter();
        }

        /// <summary>
        /// Builds "Any" and nine region entries from the selected families, selects all regions,
        /// recomputes the match count and turns every map layer back on.
        /// </summary>
        public void SetUpDistributionFilter()
        {
            var selectedFamilias =
                from classis in ClassisList
                from ordo in classis.OrdoList
                from familia in ordo.FamiliaList
                join model in FamiliaSelectedFilterEntries on familia.Id equals model.Id
                select familia;

            // The "Any" count is every species of the selected families, whether or not it lists a
            // region.
            int numOfSpeciesThatQualify;
            if (!Helpers.Settings.FullVersionThumbnails)
                numOfSpeciesThatQualify = (from familia in selectedFamilias
                                           from species in familia.SpeciesList
                                           where ModelHelper.IsPackageInstalled(species)
                                           select species).Count();
            else
                numOfSpeciesThatQualify = (from familia in selectedFamilias
                                           from species in familia.SpeciesList
                                           select species).Count();

            var type = (int)FilterType.Distribution;
            var distributionAnyEntry = new FilterModel(
                id: null,
                filterLabel: "Any",
                numOfSpecies: numOfSpeciesThatQualify,
                type: type,
                isMarked: true,
                distributionRegionLabel: "");

            // "Any" stays at index 0 and the regions keep this order. One species can match
            // several regions, so the region counts need not add up to the "Any" count.
            var distributionEntries = new List<FilterModel>
            {
                distributionAnyEntry,
                GetFilterModel(selectedFamilias, type, "NW", "Northwest"),
                GetFilterModel(selectedFamilias, type, "NE", "Northeast"),
                GetFilterModel(selectedFamilias, type, "NM", "Northern Mountains"),
                GetFilterModel(selectedFamilias, type, "CM", "Central Mountains"),
                GetFilterModel(selectedFamilias, type, "SW", "Southwest"),
                GetFilterModel(selectedFamilias, type, "SE", "Southeast"),
                GetFilterModel(selectedFamilias, type, "SM", "Southern Mountains"),
                GetFilterModel(selectedFamilias, type, "PO", "Pacific Ocean"),
                GetFilterModel(selectedFamilias, type, "AO", "Atlantic Ocean")
            };

            DistributionSelectedFilterEntries = new List<FilterModel>();
            foreach (var model in distributionEntries)
            {
                if (model != distributionEntries.First())
                    DistributionSelectedFilterEntries.Add(model);
            }

            // Assigned without sorting, unlike the other levels.
            DistributionFilterEntries = distributionEntries;
            DistributionSelectedFilterLabel = distributionEntries[0].FilterLabel;

            // Must run after both distribution lists are assigned, since it compares their sizes.
            SetSpeciesCount();

            ResetMapLayers();
        }

        /// <summary>
        /// Counts species in the given families whose Distribution contains the region code, and
        /// wraps the count in an unmarked entry labelled with the code, with the full name as its
        /// region label.
        /// </summary>
        private FilterModel GetFilterModel(IEnumerable<Familia> list, int type, string distributionRegion,
            string distributionRegionName)
        {
            int numOfSpeciesThatQualify;
            if (!Helpers.Settings.FullVersionThumbnails)
                numOfSpeciesThatQualify = (from familia in list
                                           from species in familia.SpeciesList
                                           where species.Distribution.Contains(distributionRegion) &&
                                                 ModelHelper.IsPackageInstalled(species)
                                           select species).Count();
            else
                numOfSpeciesThatQualify = (from familia in list
                                           from species in familia.SpeciesList
                                           where species.Distribution.Contains(distributionRegion)
                                           select species).Count();

            return new FilterModel(
                id: null,
                filterLabel: distributionRegion,
                numOfSpecies: numOfSpeciesThatQualify,
                type: type,
                isMarked: false,
                distributionRegionLabel: distributionRegionName);
        }

        /// <summary>
        /// Counts species matching the current family and region selection; without the full
        /// version it then subtracts those whose package is not installed, and passes the result to
        /// SetFinalSpeciesCount.
        /// </summary>
        public void SetSpeciesCount()
        {
            // Same join as in SetUpDistributionFilter, re-run here so later family changes are
            // picked up.
            var selectedFamilias =
                from classis in ClassisList
                from ordo in classis.OrdoList
                from familia in ordo.FamiliaList
                join model in FamiliaSelectedFilterEntries on familia.Id equals model.Id
                select familia;

            var numOfSpecies = 0;
            foreach (var familia in selectedFamilias)
            {
                // All nine regions selected (everything but "Any") means no region filter, so each
                // family adds its whole species list.
                if (DistributionSelectedFilterEntries.Count == DistributionFilterEntries.Count - 1)
                {
                    numOfSpecies += familia.SpeciesList.Count;
                }
                else
                {
                    foreach (var species in familia.SpeciesList)
                    {
                        // A species counts once if its Distribution contains the Name of any
                        // selected region entry.
                        if (DistributionSelectedFilterEntries.Any(d => species.Distribution.Contains(d.Name)))
                            numOfSpecies++;
                    }
                }
            }

            // Subtracts not-installed species that passed the same region test, so 12 matches with
            // 5 of them not installed leaves 7.
            if (!Helpers.Settings.FullVersionThumbnails)
            {
                var list = new List<Species>();
                foreach (var familia in selectedFamilias)
                {
                    list.AddRange(familia.SpeciesList);
                }

                // Same all-regions test as above, computed once before the filter.
                var allDistributions = DistributionSelectedFilterEntries.Count == DistributionFilterEntries.Count - 1;
                var num = list.Where(x => !ModelHelper.IsPackageInstalled(x) &&
                                          (allDistributions || DistributionSelectedFilterEntries.Any(d => x.Distribution.Contains(d.Name))))
                    .ToList().Count;
                numOfSpecies -= num;
            }

            SetFinalSpeciesCount(numOfSpecies);
        }

        /// <summary>
        /// Count 0 disables the button and shows "No matches"; 1 shows "Show 1 match"; above 1
        /// shows "Show N matches". Clear All is hidden only when the count is above 1 and no level
        /// is narrowed.
        /// </summary>
        private void SetFinalSpeciesCount(int count)
        {
            finalSpeciesCount = count;

            if (finalSpeciesCount == 0)
            {
                SetHasNoMatchesColor();
                ShowMatchesTextLabel = "No matches";
                ShowMatchesIsEnabled = false;
                IsClearAllVisible = true;
            }
            else if (finalSpeciesCount == 1)
            {
                SetHasFilterShowMatchesColor();
                ShowMatchesTextLabel = "Show 1 match";
                ShowMatchesIsEnabled = true;
                IsClearAllVisible = true;
            }
            else
            {
                ShowMatchesTextLabel = $"Show {finalSpeciesCount} matches";
                ShowMatchesIsEnabled = true;

                // A level is unnarrowed when its selected list holds every entry except "Any".
                if (ClassisSelectedFilterEntries.Count == ClassisFilterEntries.Count - 1 &&
                    OrdoSelectedFilterEntries.Count == OrdoFilterEntries.Count - 1 &&
                    FamiliaSelectedFilterEntries.Count == FamiliaFilterEntries.Count - 1 &&
                    DistributionSelectedFilterEntries.Count == DistributionFilterEntries.Count - 1)
                {
                    SetNoFilterShowMatchesColor();
                    IsClearAllVisible = false;
                }
                else
                {
                    SetHasFilterShowMatchesColor();
                    IsClearAllVisible = true;
                }
            }
        }

        /// <summary>
        /// Handles selecting an entry and returns the new label for that level; entries[0] must be
        /// "Any". Mark and UnMark calls are queued to the main thread, while the selected list
        /// changes at once.
        /// </summary>
        public string AddToFilterList(FilterModel model, List<FilterModel> selectedEntries, List<FilterModel> entries)
        {
            // While "Any" is marked the selected list holds every entry; choosing one replaces
            // that with just this entry, so tapping B among Any, A, B, C gives [B] and the label
            // "B".
            if (entries[0].Marked)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    entries[0].UnMark();
                    model.Mark();
                });
                selectedEntries.Clear();
                selectedEntries.Add(model);
                return model.FilterLabel;
            }

            // Selecting the last unselected entry, or "Any" itself, collapses back to "Any" with
            // everything selected: with Any, A, B, C and [A, B] selected, adding C gives 2 + 1 ==
            // 4 - 1.
            if (selectedEntries.Count + 1 == entries.Count - 1 || model == entries[0])
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    entries[0].Mark();
                    foreach (var i in entries)
                    {
                        if (i != entries[0])
                            i.UnMark();
                    }
                });
                selectedEntries.Clear();
                foreach (var entry in entries)
                {
                    if (entry != entries[0])
                        selectedEntries.Add(entry);
                }

                return entries[0].FilterLabel;
            }

            // Otherwise the entry joins the selection and the label lists the selected labels in
            // selection order joined by ", ", such as "A, B".
            Device.BeginInvokeOnMainThread(model.Mark);
            selectedEntries.Add(model);

            var labelText = string.Empty;
            foreach (var selectedEntry in selectedEntries)
            {
                if (selectedEntry == selectedEntries.Last())
                    labelText += selectedEntry.FilterLabel;
                else
                    labelText += selectedEntry.FilterLabel + ", ";
            }

            return labelText;
        }

        /// <summary>
        /// Handles deselecting an entry and returns the new label for that level; entries[0] must
        /// be "Any".
        /// </summary>
        public string RemoveFromFilterList(FilterModel model, List<FilterModel> selectedEntries, List<FilterModel> entries)
        {
            // Deselecting "Any" changes nothing and keeps its label.
            if (model == entries[0])
            {
                return entries[0].FilterLabel;
            }

            // Removing the only selected entry falls back to "Any" with every entry selected,
            // since an empty selection would match nothing in the joins.
            if (selectedEntries.Count == 1)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    model.UnMark();
                    entries[0].Mark();
                });
                selectedEntries.Clear();
                foreach (var i in entries)
                {
                    if (i != entries[0])
                        selectedEntries.Add(i);
                }

                return entries[0].FilterLabel;
            }

            // Otherwise the entry is removed and the label is rebuilt from the rest, so [A, B]
            // minus A gives "B".
            Device.BeginInvokeOnMainThread(model.UnMark);
            selectedEntries.Remove(model);

            var labelText = string.Empty;
            foreach (var selectedEntry in selectedEntries)
            {
                if (selectedEntry == selectedEntries.Last())
                    labelText += selectedEntry.FilterLabel;
                else
                    labelText += selectedEntry.FilterLabel + ", ";
            }

            return labelText;
        }

        /// <summary>
        /// Collects the ids of species in the selected families that pass the region filter and,
        /// without the full version, have their package installed, then opens them in a modal
        /// listing page.
        /// </summary>
        public async void ListFilteredSpecies()
        {
            if (IsNavigating)
                return;

            // Set before the background work starts, so repeated taps return early.
            IsNavigating = true;

            // The query and page construction run on a thread-pool thread.
            await System.Threading.Tasks.Task.Run(
                () =>
                {
                    FilterListingPage filterPage = null;

                    var removeSpeciesThatDoNotMatchDistribution = new List<Species>();
                    // A fresh Realm for this thread, disposed at the end of the block; the Realm
                    // field belongs to the constructor's thread.
                    using (var realm = Realm.GetInstance(Helpers.Constants.RealmConfig))
                    {
                        IList<Species> finalQuerySpeciesList;

                        // Get all the classis
                        var allClassis = realm.All< Classis>().ToList();

                        var joinedClassisAndOrdo =
                            from classis in allClassis
                            from ordo in classis.OrdoList
                            select new {classis, ordo};

                        // Only families are filtered here, because the class and order choices
                        // already shaped FamiliaSelectedFilterEntries through the cascade.
                        var joinedOrdoAndFamilia =
                            from d in joinedClassisAndOrdo
                            from familia in d.ordo.FamiliaList
                            join model in FamiliaSelectedFilterEntries on familia.Id equals model.Id
                            select new {d, familia};

                        var joinedFamiliaAndSpecies =
                            from d in joinedOrdoAndFamilia
                            from species in d.familia.SpeciesList
                            select new {d, species};

                        if (!Helpers.Settings.FullVersionThumbnails)
                            finalQuerySpeciesList = (from d in joinedFamiliaAndSpecies
                                where Helpers.Settings.FullVersionThumbnails || ModelHelper.IsPackageInstalled(d.species)
                                select d.species).ToList();
                        else
                            finalQuerySpeciesList =
                                (from d in joinedFamiliaAndSpecies select d.species).ToList();

                        // Remove all the ones that do not match the selected distribution
                        if (DistributionSelectedFilterEntries.Count != DistributionFilterEntries.Count - 1)
                        {
                            // Non-matching species are collected first and removed afterwards,
                            // because removing from a list during a foreach over it throws.
                            foreach (var species in finalQuerySpeciesList)
                            {
                                if (DistributionSelectedFilterEntries.Any(x => species.Distribution.Contains(x.Name)))
                                    continue;
                                removeSpeciesThatDoNotMatchDistribution.Add(species);
                            }

                            foreach (var species in removeSpeciesThatDoNotMatchDistribution)
                            {
                                finalQuerySpeciesList.Remove(species);
                            }

                            removeSpeciesThatDoNotMatchDistribution.Clear();
                        }

                        // Only ids are passed, read while the Realm is still open, since Realm
                        // objects cannot be read after their instance is disposed.
                        filterPage = new FilterListingPage(
                            mode: Helpers.Settings.FilterListingHasDetails
                                ? GroupingViewMode.Details
                                : GroupingViewMode.Thumbnails,
                            species: (from f in finalQuerySpeciesList select f.Id).ToList());
                    }

                    var navPage = new TabbedModalNavigationPage(filterPage)
                    {
                        BarBackgroundColor = Colors.NavigationBar, BarTextColor = Color.White
                    };

                    // Pushed from the SearchPage that is the first child of the MainPage shown by
                    // the app's NavigationPage; the casts rely on that page layout.
                    Device.BeginInvokeOnMainThread(async () =>
                        await (((MainPage) ((NavigationPage) Application.Current.MainPage)
                                .CurrentPage).Children[0] as SearchPage).Navigation.PushModalAsync(navPage, true));

                    // The flag is cleared on the main thread as soon as the push is queued, not once
                    // the modal appears.
                    Device.BeginInvokeOnMainThread(() => IsNavigating = false);
                });
        }

        /// <summary>
        /// Resets every level to "Any" by rebuilding from classes down; the second call runs the
        /// whole cascade and the count.
        /// </summary>
        private void ClearAllFilters()
        {
            SetUpClassisFilter();
            SetUpOrdoFilter();
        }

        /// <summary>
        /// Grey text on a transparent background on both platforms, used when nothing matches.
        /// </summary>
        private void SetHasNoMatchesColor()
        {
            ShowMatchesTextColor = Colors.TextGrey;
            ShowMatchesBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// On iOS only the text colour changes, and the background keeps its previous value.
        /// </summary>
        private void SetNoFilterShowMatchesColor()
        {
            // Used when more than one species matches and no level is narrowed.
            CrossPlatform.Run(
                android: () =>
                {
                    ShowMatchesTextColor = Colors.TextGrey;
                    ShowMatchesBackgroundColor = Colors.DarkGrey;
                },
                ios: () => { ShowMatchesTextColor = Colors.TextGrey; });
        }

        /// <summary>
        /// Used when a level is narrowed or exactly one species matches; Android fills the
        /// background with the selection colour, iOS colours only the text.
        /// </summary>
        private void SetHasFilterShowMatchesColor()
        {
            CrossPlatform.Run(
                android: () =>
                {
                    ShowMatchesTextColor = Colors.Background;
                    ShowMatchesBackgroundColor = Colors.Selection;
                },
                ios: () => { ShowMatchesTextColor = Colors.Selection; });
        }

        /// <summary>
        /// Turns every region map layer back on; called at the end of each distribution rebuild.
        /// </summary>
        private void ResetMapLayers()
        {
            HasNW = true;
            HasNM = true;
            HasNE = true;
            HasCM = true;
            HasSW = true;
            HasSM = true;
            HasSE = true;
            HasPO = true;
            HasAO = true;
        }

        /// <summary>
        /// Raises PropertyChanged for the given name; the property setters call it only after their
        /// value actually changed.
        /// </summary>
        protected void HandlePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
