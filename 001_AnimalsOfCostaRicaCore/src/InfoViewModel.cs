/*
 * Supplies the info screen for one Classis, Ordo or Familia record described by an InfoModel. Most
 * properties are read-only projections of the model: names with row heights that collapse missing
 * ones, notes, a web link and its host, a species count sentence and a Wikipedia history text
 * whose visibility a command toggles. The constructor builds CarouselContentList once by opening a
 * Realm, walking the record down to its species, loading one random thumbnail per species and
 * recording their ids in _listSpeciesIds. PhotoItemClicked later passes those ids to the species
 * page it opens modally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using AnimalsOfCostaRica.Core.Helpers;
using PropertyChanged;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Declares its own PropertyChanged event beside deriving from BaseViewModel; the setters below
    /// never raise it directly.
    /// </summary>
    public class InfoViewModel : AnimalsOfCostaRica.Core.ViewModels.BaseViewModel, INotifyPropertyChanged
    {
        readonly InfoModel _model;

        List<PhotoCarouselContent> _list;
        /// <summary>
        /// Species ids in the order their thumbnails were added, filled as a side effect of
        /// building the carousel and handed to the species page opened from a thumbnail.
        /// </summary>
        IList<string> _listSpeciesIds;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each Has flag is false when the model is null or the text is empty or whitespace.
        /// </summary>
        public bool HasEnName => !string.IsNullOrWhiteSpace(_model?.EnName);
        public bool HasDeName => !string.IsNullOrWhiteSpace(_model?.DeName);
        public bool HasFrName => !string.IsNullOrWhiteSpace(_model?.FrName);
        public bool HasEsName => !string.IsNullOrWhiteSpace(_model?.EsName);

        public string LatinName => _model?.LatinName;
        public string EnName => _model?.EnName;
        public string DeName => _model?.DeName;
        public string FrName => _model?.FrName;
        public string EsName => _model?.EsName;

        /// <summary>
        /// A missing name gets a row height of 0 through the implicit double-to-GridLength
        /// conversion, so its row takes no space; a present name sizes to content.
        /// </summary>
        public GridLength EnNameRowHeight => HasEnName ? GridLength.Auto : 0;
        public GridLength DeNameRowHeight => HasDeName ? GridLength.Auto : 0;
        public GridLength FrNameRowHeight => HasFrName ? GridLength.Auto : 0;
        public GridLength EsNameRowHeight => HasEsName ? GridLength.Auto : 0;

        /// <summary>
        /// Both values come from the model; with a null model they interpolate as empty text.
        /// </summary>
        public string ContainsElements =>
            $"This app contains {_model?.GetSpeciesCount()} different species of {_model?.Title}.";
        /// <summary>
        /// With notes the margin is 10 at the bottom only; without notes it is 10 above and below.
        /// </summary>
        public Thickness ContainsElementsMargin => HasNotes ? new Thickness(0, 0, 0, 10) : new Thickness(0, 10);

        public bool HasNotes => !string.IsNullOrWhiteSpace(_model?.Notes);
        public string Notes => _model?.Notes;

        public bool HasWebLink => !string.IsNullOrWhiteSpace(_model?.WebLink);
        public string WebLink => _model?.WebLink;
        /// <summary>
        /// Shows only the host part of the link; WebLink must be an absolute URI, or the Uri
        /// constructor throws UriFormatException when this is read.
        /// </summary>
        public string WebLinkName => !HasWebLink ? string.Empty : new Uri(WebLink).Host;

        /// <summary>
        /// Title asks ModelHelper for the name in the current language, while FurtherInfo and
        /// ContainsElements use the model's own Title.
        /// </summary>
        public string Title => ModelHelper.GetNameForCurrentLanguage(_model);
        public string FurtherInfo => $"For further information about {_model?.Title} you can consult the following references:";

        List<PhotoCarouselContent> carouselContentList;
        public List<PhotoCarouselContent> CarouselContentList
        {
            get => carouselContentList;
            set
            {
                if (CarouselContentList == value) return;
                carouselContentList = value;
            }
        }

        EventHandler onWikipediaHistoryToggled;
        /// <summary>
        /// AlsoNotifyFor, from the PropertyChanged library, names ShowWikipediaHistoryCommand as a
        /// property to notify together with this one.
        /// </summary>
        [AlsoNotifyFor(nameof(ShowWikipediaHistoryCommand))]
        public EventHandler OnWikipediaHistoryToggled
        {
            get => onWikipediaHistoryToggled;
            set
            {
                if (onWikipediaHistoryToggled == value) return;
                onWikipediaHistoryToggled = value;
            }
        }

        bool isWikipediaHistoryVisible;
        [AlsoNotifyFor(nameof(ShowWikipediaHistoryCommand))]
        public bool IsWikipediaHistoryVisible
        {
            get => isWikipediaHistoryVisible;
            set
            {
                if (isWikipediaHistoryVisible == value) return;
                isWikipediaHistoryVisible = value;
            }
        }

        public bool HasWikipediaHistory => !string.IsNullOrWhiteSpace(_model?.WikipediaHistory);
        public string WikipediaHistory => _model?.WikipediaHistory;

        /// <summary>
        /// Alternates between the down and up arrow images; starting with down matches
        /// IsWikipediaHistoryVisible starting false.
        /// </summary>
        string wikipediaHistoryToggleImage = "ic_arrow_drop_down_white";
        [AlsoNotifyFor(nameof(ShowWikipediaHistoryCommand))]
        public string WikipediaHistoryToggleImage
        {
            get => wikipediaHistoryToggleImage;
            set
            {
                if (string.Equals(wikipediaHistoryToggleImage, value)) return;
                wikipediaHistoryToggleImage = value;
            }
        }

        ICommand _photoClickedCommand;
        /// <summary>
        /// The command parameter is the Species behind the tapped thumbnail.
        /// </summary>
        public ICommand PhotoClickedCommand => _photoClickedCommand ??
                                                       (_photoClickedCommand =
                                                           new Command<Species>(PhotoItemClicked));

        ICommand _showWikipediaHistoryCommand;
        public ICommand ShowWikipediaHistoryCommand => _showWikipediaHistoryCommand ??
                                               (_showWikipediaHistoryCommand = new Command(
                                                   ToggleWikipediaHistoryVisibility));

        ICommand _wikipediaCommand;
        public ICommand WikipediaCommand => _wikipediaCommand ??
                                           (_wikipediaCommand =
                                               new Command(OpenUrlAsync));

        /// <summary>
        /// The carousel is built here, once; _listSpeciesIds holds ids only after this call.
        /// </summary>
        public InfoViewModel(InfoModel model)
        {
            _model = model;
            CarouselContentList = GetPhotoCarouselContent();
        }

        async void OpenUrlAsync()
        {
            // An empty or whitespace link opens nothing.
            if (!string.IsNullOrWhiteSpace(WebLink))
                await Launcher.OpenAsync(new Uri(WebLink));
        }

        void PhotoItemClicked(Species species)
        {
            if (species == null)
                return;

            // Relies on the main page being a NavigationPage whose current page is a MainPage.
            var navigationPage = Application.Current.MainPage as NavigationPage;
            var mainPage = navigationPage.CurrentPage as MainPage;

            // Navigation happens only when the first child of MainPage is a SearchPage; the modal
            // is pushed on that page's Navigation.
            if (!(mainPage.Children[0] is SearchPage searchView))
                return;
 
            Navigate(async () =>
            {
                // The species page gets the tapped species as a cell model plus the whole id list
                // from the carousel, in carousel order.
                var modal = new TabbedModalNavigationPage(SpeciesTabbedPage.Build(species.ToCellModel(), _listSpeciesIds))
                {
                    BarBackgroundColor = Colors.NavigationBar,
                    BarTextColor = Color.White,
                };
                await searchView.Navigation.PushModalAsync(modal);
            });
        }

        void ToggleWikipediaHistoryVisibility()
        {
            // The image is flipped by comparing with the down arrow, so any other value turns into
            // the down arrow.
            WikipediaHistoryToggleImage = WikipediaHistoryToggleImage.Equals("ic_arrow_drop_down_white")
                ? "ic_arrow_drop_up_white"
                : "ic_arrow_drop_down_white";

            IsWikipediaHistoryVisible = !IsWikipediaHistoryVisible;
            // OnWikipediaHistoryToggled must be assigned before this command runs, since Invoke on
            // a null handler throws NullReferenceException; the sender passed is null.
            OnWikipediaHistoryToggled.Invoke(null, new EventArgs());
        }

        List<PhotoCarouselContent> GetPhotoCarouselContent()
        {
            // Both lists are reset so a repeated call starts empty; the helpers below add ids to
            // _listSpeciesIds as they go.
            _list = new List<PhotoCarouselContent>();
            _listSpeciesIds = new List<string>();

            // Any ObjectType name other than these three leaves the empty list.
            switch (_model.ObjectType.Name)
            {
                case "Classis":
                    _list = GetCarouselContentForClassis();
                    break;
                case "Ordo":
                    _list = GetCarouselContentForOrdo();
                    break;
                case "Familia":
                    _list = GetCarouselContentForFamilia();
                    break;
            }

            return _list;
        }

        /// <summary>
        /// Walks the Classis through each Ordo and each Familia down to each Species.
        /// </summary>
        List<PhotoCarouselContent> GetCarouselContentForClassis()
        {
            if (_model == null)
                return new List<PhotoCarouselContent>();

            try
            {
                var imageHelper = DependencyService.Get<IImageHelper>();
                // The list is built and returned inside the using block, before the Realm instance
                // is disposed.
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    // Find returns null for an unknown ObjectId; the loop then throws and the
                    // catch returns an empty carousel.
                    var classis = realm.Find<Classis>(_model.ObjectId);

                    var dictionary = new Dictionary<ImageSource, Species>();

                    foreach (var ordo in classis.OrdoList)
                    {
                        foreach (var familia in ordo.FamiliaList)
                        {
                            foreach (var species in familia.SpeciesList)
                            {
                                // A species whose package is not installed is skipped unless
                                // Settings.FullVersionThumbnails is on.
                                if (!Settings.FullVersionThumbnails && !ModelHelper.IsPackageInstalled(species))
                                    continue;

                                // Each species shows the thumbnail of one randomly chosen photo,
                                // so the carousel can differ from one build to the next.
                                var photo = RandomHelper.GetPhoto(typeof(Species), species.Id);
                                var image = imageHelper.Load(photo.PictureThumb);

                                // Thumbnails are keyed by ImageSource; Dictionary.Add throws
                                // ArgumentException on an equal key, which the catch turns into an
                                // empty carousel, while ids added so far stay in _listSpeciesIds.
                                dictionary.Add(image.Source, species);
                                _listSpeciesIds.Add(species.Id);
                            }
                        }
                    }

                    return PhotoCarouselHelper.ToInfoCarouselContentList(dictionary);
                }
            }
            catch (Exception)
            {
                // Any failure, from Realm, image loading or the dictionary, yields an empty
                // carousel instead of an exception.
                return new List<PhotoCarouselContent>();
            }
        }

        /// <summary>
        /// Same steps as the Classis version, starting one level lower at an Ordo's families.
        /// </summary>
        List<PhotoCarouselContent> GetCarouselContentForOrdo()
        {
            if (_model == null)
                return new List<PhotoCarouselContent>();

            try
            {
                var imageHelper = DependencyService.Get<IImageHelper>();
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    var ordo = realm.Find<Ordo>(_model.ObjectId);

                    var dictionary = new Dictionary<ImageSource, Species>();

                    foreach (var familia in ordo.FamiliaList)
                    {
                        foreach (var species in familia.SpeciesList)
                        {
                            if (!Settings.FullVersionThumbnails && !ModelHelper.IsPackageInstalled(species))
                                continue;

                            var photo = RandomHelper.GetPhoto(typeof(Species), species.Id);
                            var image = imageHelper.Load(photo.PictureThumb);

                            dictionary.Add(image.Source, species);
                            _listSpeciesIds.Add(species.Id);
                        }
                    }

                    return PhotoCarouselHelper.ToInfoCarouselContentList(dictionary);
                }
            }
            catch (Exception)
            {
                return new List<PhotoCarouselContent>();
            }
        }

        /// <summary>
        /// Same steps again, reading a Familia's species directly.
        /// </summary>
        List<PhotoCarouselContent> GetCarouselContentForFamilia()
        {
            if (_model == null)
                return new List<PhotoCarouselContent>();

            try
            {
                var imageHelper = DependencyService.Get<IImageHelper>();
                using (var realm = Realm.GetInstance(Constants.RealmConfig))
                {
                    var familia = realm.Find<Familia>(_model.ObjectId);

                    var dictionary = new Dictionary<ImageSource, Species>();

                    foreach (var species in familia.SpeciesList)
                    {
                        if (!Settings.FullVersionThumbnails && !ModelHelper.IsPackageInstalled(species))
                            continue;

                        var photo = RandomHelper.GetPhoto(typeof(Species), species.Id);
                        var image = imageHelper.Load(photo.PictureThumb);

                        dictionary.Add(image.Source, species);
                        _listSpeciesIds.Add(species.Id);
                    }
                    // PhotoCarouselHelper turns the image-to-species pairs into carousel items.
                    return PhotoCarouselHelper.ToInfoCarouselContentList(dictionary);
                }
            }
            catch (Exception)
            {
                return new List<PhotoCarouselContent>();
            }
        }
    }
}
