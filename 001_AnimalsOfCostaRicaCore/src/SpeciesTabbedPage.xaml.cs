/*
 * Builds the tabbed detail page for one species. The general tab is the first child from the XAML,
 * and details, distribution and similar-species tabs are added only when the species has notes,
 * distribution text or similar species. The static Build overloads look up the tapped photo's
 * species and its neighbours in a list through a shared Realm. They pass previous, next and the id
 * list to the constructor, which hands them to the general tab's view model. Each tab is passed to
 * SetupContent with its own index.
 */
using AnimalsOfCostaRica.Core.Controls;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using AnimalsOfCostaRica.Core.ViewModels;
using FFImageLoading;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpeciesTabbedPage : MyTabbedPage
    {
        /// <summary>
        /// One Realm instance, opened with Constants.RealmConfig when the class is first used,
        /// serves every Build call.
        /// </summary>
        private static readonly Realm Realm = Realm.GetInstance(Constants.RealmConfig);

        public SpeciesTabbedPage(Species model, Species next = null, Species previous = null, IList<string> speciesIds = null, CellModel cellModel = null)
        {
            InitializeComponent();

            // Sets Android swipe paging to the opposite of its current value rather than to a
            // fixed value.
            this.On<Android>().SetIsSwipePagingEnabled(!this.On<Android>().IsSwipePagingEnabled());

            BindingContext = new SpeciesTabbedViewModel(model);

            var generalPage = Children[0];
            // Tab icons are set only on iOS; other platforms get no icon here.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    generalPage.IconImageSource = "icon_general_active.png";
                    break;
            }
            // Only the general tab receives the neighbour species, id list and cell, so only it
            // can link to the previous or next species.
            generalPage.BindingContext = new SpeciesGeneralViewModel(model, next, previous, speciesIds, cellModel);
            SetupContent(generalPage, 0);

            // Its info page
            if (!string.IsNullOrWhiteSpace(model?.EnNotes))
            {
                var detailsPage = new SpeciesDetailsPage(model);
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        detailsPage.IconImageSource = "icon_details_active.png";
                        break;
                }
                Children.Add(detailsPage);
                // The index comes from the tab's position after Add. If the details tab is
                // skipped, the distribution tab gets index 1 instead of 2.
                SetupContent(detailsPage, Children.IndexOf(detailsPage));
            }

            // Its distribution page
            if (!string.IsNullOrWhiteSpace(model?.Distribution))
            {
                // Warms the image cache with nine map layer images on a background task. The task
                // is not awaited, so the constructor carries on while they load.
                Task.Run(async () =>
                {
                    await ImageService.Instance.LoadCompiledResource("layer_cr_NW_trans").PreloadAsync();
                    await ImageService.Instance.LoadCompiledResource("layer_cr_NE_trans").PreloadAsync();
                    await ImageService.Instance.LoadCompiledResource("layer_cr_NM_trans").PreloadAsync();
                    await ImageService.Instance.LoadCompiledResource("layer_cr_CM_trans").PreloadAsync();
                    await ImageService.Instance.LoadCompiledResource("layer_cr_SW_trans").PreloadAsync();
                    await ImageService.Instance.LoadCompiledResource("layer_cr_SE_trans").PreloadAsync();
                    await ImageService.Instance.LoadCompiledResource("layer_cr_SM_trans").PreloadAsync();
                    await ImageService.Instance.LoadCompiledResource("layer_cr_PO_trans").PreloadAsync();
                    await ImageService.Instance.LoadCompiledResource("layer_cr_AO_trans").PreloadAsync();
                });

                var distributionPage = new SpeciesDistributionPage(model);
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        distributionPage.IconImageSource = "icon_map_active.png";
                        break;
                }
                Children.Add(distributionPage);
                SetupContent(distributionPage, Children.IndexOf(distributionPage));
            }

            // Its similar species page
            if (model?.SimilarSpeciesList.Count > 0)
            {
                // A null model makes the condition null > 0, which is false, so the tab is
                // skipped.
                var similarPage = new SpeciesSimilarPage(model);
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        similarPage.IconImageSource = "icon_similar_active.png";
                        break;
                }
                Children.Add(similarPage);
                SetupContent(similarPage, Children.IndexOf(similarPage));
            }
        }

        /// <summary>
        /// Neighbours come from the cell's position in the list. With three items and the cell at
        /// index 1, previous is list[0] and next is list[2]. If the cell is absent, index is -1, so
        /// there is no previous and list[0] becomes next.
        /// </summary>
        public static SpeciesTabbedPage Build(CellModel cellItem, IList<CellModel> list)
        {
            var photo = Realm.Find<Photo>(cellItem.PhotoId);
            var index = list.IndexOf(cellItem);

            Species nextModel = null;
            Species previousModel = null;

            if (index > 0)
            {
                var previousItem = list[index - 1];
                // Neighbours are looked up as Species by ObjectId, while the shown species comes
                // from the cell's Photo.
                previousModel = Realm.Find<Species>(previousItem.ObjectId);
            }

            if (index < list.Count - 1)
            {
                var nextItem = list[index + 1];
                nextModel = Realm.Find<Species>(nextItem.ObjectId);
            }

            // The ids of every cell are passed in list order.
            return new SpeciesTabbedPage(photo.Species, nextModel, previousModel, list.Select(x => x.ObjectId).ToList(), cellItem);
        }

        /// <summary>
        /// Same neighbour logic, but the cell is matched by its ObjectId in a list of ids, and that
        /// list is passed on unchanged.
        /// </summary>
        public static SpeciesTabbedPage Build(CellModel cellItem, IList<string> list)
        {
            var photo = Realm.Find<Photo>(cellItem.PhotoId);
            var index = list.IndexOf(cellItem.ObjectId);

            Species nextModel = null;
            Species previousModel = null;

            if (index > 0)
            {
                var previousItem = list[index - 1];
                previousModel = Realm.Find<Species>(previousItem);
            }

            if (index < list.Count - 1)
            {
                var nextItem = list[index + 1];
                nextModel = Realm.Find<Species>(nextItem);
            }

            return new SpeciesTabbedPage(photo.Species, nextModel, previousModel, list, cellItem);
        }
    }
}
