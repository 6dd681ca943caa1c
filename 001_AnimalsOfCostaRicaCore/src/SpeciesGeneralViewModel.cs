/*
 * Backs a species detail view: it exposes the species' names, synonyms, web link and taxonomy
 * chain for binding, along with grid row heights that collapse rows whose text is empty. The
 * constructor copies the favourite and seen flags and the next and previous species, then builds
 * the photo carousel once. Commands toggle favourite or seen state, open neighbouring species,
 * open a zoomed photo, open package purchase, or start a package download. All navigation is
 * pushed through the first tab's SearchPage, found once when the type is first used.
 */
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Windows.Input;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.Models.RealmDB;
using AnimalsOfCostaRica.Core.ViewModels;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    [AddINotifyPropertyChangedInterface]
    public class SpeciesGeneralViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved in the static initializer, so the app's main page must already be a
        /// NavigationPage whose current page is a MainPage before this type is touched, or the type
        /// fails to initialize. If the first child is not a SearchPage, the value is null.
        /// </summary>
        private static readonly SearchPage SearchView = (((MainPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Children[0] as SearchPage);

        private readonly CellModel _cellModel;
        private readonly IList<string> _speciesIds;

        private Species Model { get; set; }
        public int CarouselContentIndex { get; set; }
        public List<CarouselContent> CarouselContentList { get; set; }
        public bool IsFavourite { get; set; }
        public bool HasSeen { get; set; }
        public bool HasPreviousOrNext => HasNext || HasPrevious;
        public bool HasNext => Next != null;
        public bool HasPrevious => Previous != null;
        public Species Next { get; set; }
        public Species Previous { get; set; }
        /// <summary>
        /// Unlike the text properties below, this is not null-guarded, so Model must be set. A
        /// package with Id "Package-1" counts as owned even when its IsOwned flag is false.
        /// </summary>
        public bool IsOwned => Model.PackageList.Any(p => p.IsOwned || p.Id.Equals("Package-1"));
        public bool IsInstalled => Model.PackageList.Any(p => p.IsInstalled);
        public bool HasEnName => !string.IsNullOrWhiteSpace(Model?.EnName);
        public bool HasDeName => !string.IsNullOrWhiteSpace(Model?.DeName);
        public bool HasFrName => !string.IsNullOrWhiteSpace(Model?.FrName);
        public bool HasEsName => !string.IsNullOrWhiteSpace(Model?.EsName);
        public string LatinName => Model?.LatinName;
        public string EnName => Model?.EnName;
        public string DeName => Model?.DeName;
        public string FrName => Model?.FrName;
        public string EsName => Model?.EsName;
        public bool HasLatinSynonyms => !string.IsNullOrWhiteSpace(Model?.LatinSynonyms);
        public bool HasEnSynonyms => !string.IsNullOrWhiteSpace(Model?.EnSynonyms);
        public bool HasDeSynonyms => !string.IsNullOrWhiteSpace(Model?.DeSynonyms);
        public bool HasFrSynonyms => !string.IsNullOrWhiteSpace(Model?.FrSynonyms);
        public bool HasEsSynonyms => !string.IsNullOrWhiteSpace(Model?.EsSynonyms);
        public bool HasSynonyms => HasLatinSynonyms || HasEnSynonyms || HasDeSynonyms || HasFrSynonyms || HasEsSynonyms;
        public string LatinSynonyms => Model?.LatinSynonyms;
        public string EnSynonyms => Model?.EnSynonyms;
        public string DeSynonyms => Model?.DeSynonyms;
        public string FrSynonyms => Model?.FrSynonyms;
        public string EsSynonyms => Model?.EsSynonyms;
        public bool HasEnWebLink => !string.IsNullOrWhiteSpace(Model?.EnWebLink);
        public bool HasWebLinks => HasEnWebLink;
        public string EnWebLink => Model?.EnWebLink;
        /// <summary>
        /// Each row height is Auto when its text is present, or 0 to collapse the row; 0 converts
        /// implicitly to an absolute GridLength.
        /// </summary>
        public GridLength EnNameRowHeight => HasEnName ? GridLength.Auto : 0;
        public GridLength DeNameRowHeight => HasDeName ? GridLength.Auto : 0;
        public GridLength FrNameRowHeight => HasFrName ? GridLength.Auto : 0;
        public GridLength EsNameRowHeight => HasEsName ? GridLength.Auto : 0;
        public GridLength LatinSynonymsRowHeight => HasLatinSynonyms ? GridLength.Auto : 0;
        public GridLength EnSynonymsRowHeight => HasEnSynonyms ? GridLength.Auto : 0;
        public GridLength DeSynonymsRowHeight => HasDeSynonyms ? GridLength.Auto : 0;
        public GridLength FrSynonymsRowHeight => HasFrSynonyms ? GridLength.Auto : 0;
        public GridLength EsSynonymsRowHeight => HasEsSynonyms ? GridLength.Auto : 0;
        /// <summary>
        /// The header row uses a fixed 40 units when any of the five synonym fields has text.
        /// </summary>
        public GridLength AlsoKownAsRowHeight => HasSynonyms ? 40 : 0;
        public GridLength EnWebLinkRowHeight => HasEnWebLink ? GridLength.Auto : 0;
        public GridLength WebLinksRowHeight => HasWebLinks ? 10 : 0;
        public Familia Familia => Model?.Familia;
        public string FamiliaLanguageName
        {
            get
            {
                // Builds the parenthesised suffix for FamiliaName, so a Latin name "Felidae" with
                // local name "Cats" displays as "Felidae (Cats)". A blank local name gives an
                // empty suffix.
                var localName = ModelHelper.GetNameForCurrentLanguage(ModelHelper.ToInfoModel(Familia));
                return string.IsNullOrWhiteSpace(localName) ? string.Empty : " (" + localName + ")";
            }
        }
        /// <summary>
        /// A null Familia contributes an empty string to the concatenation, so only the suffix
        /// remains.
        /// </summary>
        public string FamiliaName => Familia?.LatinName + FamiliaLanguageName;
        public Ordo Ordo => Model?.Familia?.Ordo;
        public string OrdoLanguageName
        {
            get
            {
                var localName = ModelHelper.GetNameForCurrentLanguage(ModelHelper.ToInfoModel(Ordo));
                return string.IsNullOrWhiteSpace(localName) ? string.Empty : " (" + localName + ")";
            }
        }
        public string OrdoName => Ordo?.LatinName + OrdoLanguageName;
        public Classis Classis => Model?.Familia?.Ordo?.Classis;
        public string ClassisLanguageName
        {
            get
            {
                var localName = ModelHelper.GetNameForCurrentLanguage(ModelHelper.ToInfoModel(Classis));
                return string.IsNullOrWhiteSpace(localName) ? string.Empty : " (" + localName + ")";
            }
        }
        public string ClassisName => Classis?.LatinName + ClassisLanguageName;

        private ICommand _favoritingCommand;
        /// <summary>
        /// Each command is created on first read and cached, so bindings always receive the same
        /// instance.
        /// </summary>
        public ICommand FavoritingCommand => _favoritingCommand ?? (_favoritingCommand = new Command(Favoriting));

        private ICommand _seeingCommand;
        public ICommand SeeingCommand => _seeingCommand ?? (_seeingCommand = new Command(Seeing));

        private ICommand _nextCommand;
        public ICommand NextCommand => _nextCommand ?? (_nextCommand = new Command(() => NavigateToSpecies(Next)));

        private ICommand _previousCommand;
        public ICommand PreviousCommand => _previousCommand ?? (_previousCommand = new Command(() => NavigateToSpecies(Previous)));

        private ICommand _openZoomViewCommand;
        public ICommand OpenZoomViewCommand => _openZoomViewCommand ?? (_openZoomViewCommand = new Command(CarouselImageTapped));

        private ICommand _openPackagePurchaseViewCommand;
        public ICommand OpenPackagePurchaseViewCommand =>
            _openPackagePurchaseViewCommand ?? (_openPackagePurchaseViewCommand = new Command(NavigateToPackagePurchase));

        private ICommand _downloadOwnedPackageCommand;
        public ICommand DownloadOwnedPackageCommand =>
            _downloadOwnedPackageCommand ?? (_downloadOwnedPackageCommand = new Command(async () => await DownloadOwnedPackageAsync()));

        public SpeciesGeneralViewModel(
            Species model,
            Species next,
            Species previous,
            IList<string> speciesIds,
            CellModel cellModel = null)
        {
            Model = model;

            // The flags are copied rather than read through, so later toggles change only this
            // view model's copy and the helper's stored state.
            IsFavourite = model.IsFavourite;
            HasSeen = model.HasSeen;
            Next = next;
            Previous = previous;
            _speciesIds = speciesIds;
            _cellModel = cellModel;
            CarouselContentList = GetCarouselContentList();
        }

        /// <summary>
        /// Toggles through the cell model supplied by the caller if there is one, otherwise through
        /// one built from Model. The local flag is then flipped so the bound UI updates without
        /// re-reading the species.
        /// </summary>
        private void Favoriting()
        {
            if (_cellModel != null)
                FavouriteHelper.ToggleFavourite(_cellModel);
            else
                FavouriteHelper.ToggleFavourite(Model.ToCellModel());

            IsFavourite = !IsFavourite;
        }

        private void Seeing()
        {
            if (_cellModel != null)
                SeenHelper.ToggleSeen(_cellModel);
            else
                SeenHelper.ToggleSeen(Model.ToCellModel());

            HasSeen = !HasSeen;
        }

        /// <summary>
        /// Called once from the constructor. It returns an empty list when the species has no photo
        /// list.
        /// </summary>
        private List<CarouselContent> GetCarouselContentList()
        {
            var imageHelper = DependencyService.Get<IImageHelper>();
            var list = new List<CarouselContent>();

            if (Model?.PhotoList == null)
                return list;

            // Photos are ordered by Sorting. For each one, the high-resolution picture is loaded
            // if any package of that photo's species has hi-res content installed, otherwise the
            // medium-resolution picture. Only the photo Id and the loaded ImageSource are kept.
            list.AddRange(
                Model.PhotoList
                    .OrderBy(x => x.Sorting)
                    .Select(photo => new
                    {
                        photo,
                        image = imageHelper.Load(
                            photo.Species.PackageList.Any(p => p.IsHiResInstalled) ? photo.PictureHR : photo.PictureMR)
                    })
                    .Select(d => new CarouselContent
                    {
                        PhotoId = d.photo.Id,
                        ImageSource = d.image.Source
                    }));

            return list;
        }

        /// <summary>
        /// Replaces the current modal rather than stacking a new one: it pops the open modal, then
        /// pushes a tabbed page built for the target species with the same id list.
        /// </summary>
        private void NavigateToSpecies(Species item)
        {
            Navigate(async () =>
            {
                var tabbedPage = SpeciesTabbedPage.Build(item.ToCellModel(), _speciesIds);

                var navPage = new TabbedModalNavigationPage(tabbedPage)
                {
                    BarBackgroundColor = Colors.NavigationBar,
                    BarTextColor = Color.White
                };

                await SearchView.Navigation.PopModalAsync();
                await SearchView.Navigation.PushModalAsync(navPage);
            });
        }

        /// <summary>
        /// Opens the zoom view at the photo currently shown in the carousel, so
        /// CarouselContentIndex must be a valid index into CarouselContentList.
        /// </summary>
        private void CarouselImageTapped()
        {
            Navigate(async () =>
            {
                using (var realm = Realm.GetInstance(Helpers.Constants.RealmConfig))
                {
                    // The photo is looked up again by Id in a fresh Realm instance. The zoom page
                    // then receives every photo of that species, sorted, plus the starting photo.
                    var photo = realm.Find<Photo>(CarouselContentList[CarouselContentIndex].PhotoId);
                    var photoList = photo.Species.PhotoList.OrderBy(x => x?.Sorting).ToList();

                    var imageZoomPage = new ImageZoomPage
                    {
                        BindingContext = new ImageZoomViewModel(photoList, photo)
                    };

                    // The push is awaited inside the using block, so the Realm instance stays open
                    // until the page has been pushed.
                    await SearchView.Navigation.PushModalAsync(imageZoomPage);
                }
            });
        }

        private void NavigateToPackagePurchase()
        {
            Navigate(async () =>
            {
                using (Realm.GetInstance(Helpers.Constants.RealmConfig))
                {
                    // The purchase page receives the StoreId of every package the species belongs
                    // to, owned or not.
                    var navigationPage = new NavigationPage(new PackagePurchasePage(Model.PackageList.Select(package => package.StoreId).ToList()))
                    {
                        BarBackgroundColor = Colors.NavigationBar,
                        BarTextColor = Color.White
                    };

                    await SearchView.Navigation.PushModalAsync(navigationPage);
                }
            });
        }

        private async System.Threading.Tasks.Task DownloadOwnedPackageAsync()
        {
            string storeId;
            // Only packages flagged IsOwned are considered, ordered from smallest to largest total
            // file ByteSize.
            var ownedPackages = Model.PackageList
                .Where(p => p.IsOwned)
                .OrderBy(p => p.Files.Sum(f => f.ByteSize));

            // A package other than "Package-1" and "Package-2" is preferred, taking the smallest.
            // For example, owned Package-2 (10 bytes), Package-5 (500) and Package-3 (200) give
            // Package-3's StoreId. Only when no such package exists is Package-2's StoreId used.
            if (ownedPackages.Any(p => !(p.Id.Equals("Package-1") || p.Id.Equals("Package-2"))))
                storeId = ownedPackages.FirstOrDefault(p => !(p.Id.Equals("Package-1") || p.Id.Equals("Package-2"))).StoreId;
            else
                storeId = ownedPackages.FirstOrDefault(p => p.Id.Equals("Package-2"))?.StoreId;

            // If no usable StoreId was found, for example when only Package-1 is owned, the
            // parameterless download is started instead.
            if (!string.IsNullOrWhiteSpace(storeId))
                await DownloadHelper.DownloadByStoreIdAsync(new[] { storeId });
            else
                DownloadHelper.Download();
        }
    }
}
