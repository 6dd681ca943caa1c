/*
 * Backs the view of species similar to one species. It exposes the English similarities text and
 * builds, once in the constructor, a carousel that pairs one thumbnail with each similar species.
 * Tapping an item opens that species in a new tabbed modal pushed on the first tab's SearchPage.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Windows.Input;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.Models.RealmDB;
using AnimalsOfCostaRica.Core.ViewModels;
using PropertyChanged;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    [AddINotifyPropertyChangedInterface]
    public class SpeciesSimilarViewModel : BaseViewModel
    {
        private static readonly SearchPage SearchView = (((MainPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Children[0] as SearchPage);
        private readonly Species _model;

        public bool HasSimilarities => !string.IsNullOrWhiteSpace(_model?.EnSimilarities);
        /// <summary>
        /// Only the English similarities field is used, and an empty string replaces blank or
        /// whitespace text.
        /// </summary>
        public string Similarities => HasSimilarities ? _model.EnSimilarities : string.Empty;

        public List<PhotoCarouselContent> CarouselContentList { get; set; }

        private ICommand _photoClickedCommand;
        public ICommand PhotoClickedCommand => _photoClickedCommand ?? (_photoClickedCommand = new Command<Species>(PhotoItemClicked));

        public SpeciesSimilarViewModel(Species model)
        {
            _model = model;
            CarouselContentList = GetCarouselContentList();
        }

        /// <summary>
        /// A null parameter is ignored. Otherwise the new species page is pushed on top of the open
        /// modal rather than replacing it.
        /// </summary>
        private void PhotoItemClicked(Species species)
        {
            if (species == null)
                return;

            Navigate(async () =>
            {
                var navPage = new TabbedModalNavigationPage(new SpeciesTabbedPage(species))
                {
                    BarBackgroundColor = Colors.NavigationBar,
                    BarTextColor = Color.White
                };

                await SearchView.Navigation.PushModalAsync(navPage);
            });
        }

        /// <summary>
        /// Each similar species gets the photo returned by RandomHelper, and its thumbnail's
        /// ImageSource becomes the dictionary key. Dictionary.Add throws if the same ImageSource
        /// object is added twice.
        /// </summary>
        private List<PhotoCarouselContent> GetCarouselContentList()
        {
            var imageHelper = DependencyService.Get<IImageHelper>();
            var speciesByImageSource = new Dictionary<ImageSource, Species>();

            foreach (var species in _model.SimilarSpeciesList)
            {
                var photo = RandomHelper.GetPhoto(typeof(Species), species.Id);
                speciesByImageSource.Add(imageHelper.Load(photo.PictureThumb).Source, species);
            }

            return PhotoCarouselHelper.ToInfoCarouselContentList(speciesByImageSource);
        }
    }
}
