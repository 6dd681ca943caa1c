/*
 * Runs the filter screen for the species list. It binds a FilterViewModel and opens one option
 * page per filter level, and each option page shares that same view model. Opening the classis
 * list marks ordo as stale, ordo marks familia, and familia marks distribution. OnAppearing then
 * rebuilds each stale filter and clears its flag. A fresh view model replaces the binding when a
 * ContentUpdatedMessage arrives or the thumbnail setting has changed. A progress bar row is added
 * to the root layout when the page is built.
 */
using System;
using Xamarin.Forms;
using AnimalsOfCostaRica.Core.Messages;
using AnimalsOfCostaRica.Core.Controls;
using AnimalsOfCostaRica.Core.Helpers;

namespace AnimalsOfCostaRica.Core
{
    public partial class FilterPage : ContentPage
    {
        /// <summary>
        /// Each flag is set after the option page for the level above it is pushed, and is cleared
        /// in OnAppearing once the matching SetUp call has run.
        /// </summary>
        bool shouldUpdateOrdoFilter;
        bool shouldUpdateFamiliaFilter;
        bool shouldUpdateDistributionFilter;

        /// <summary>
        /// Holds the value of Settings.FullVersionThumbnails as last seen, so OnAppearing can tell
        /// whether it changed while the page was hidden.
        /// </summary>
        bool fullVersionThumbnails;


        public FilterPage()
        {
            InitializeComponent();

            fullVersionThumbnails = Settings.FullVersionThumbnails;

            BindingContext = new FilterViewModel();

            MessagingCenter.Subscribe<ContentUpdatedMessage>(this, "ContentUpdatedMessage", (ContentUpdatedMessage obj) =>
            {
                // Posts the rebuild to the main thread, so the binding is replaced there whatever
                // thread sends the message.
                Device.BeginInvokeOnMainThread(RefreshViewModel);
            });

            AddProgressBar(RootLayout);
        }

        void AddProgressBar(StackLayout layout)
        {
            var layoutBar = ProgressBarHelper.CreateLayout();
            // EndAndExpand pushes the bar to the bottom of the root stack.
            layoutBar.VerticalOptions = LayoutOptions.EndAndExpand;

            var spinner = ProgressBarHelper.CreateSpinner();
            var progressBar = ProgressBarHelper.CreateProgressBar();
            var cancelButton = ProgressBarHelper.CreateCancelButton();

            // Only Android and iOS get spacing tweaks; other platforms keep the helper's defaults.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    progressBar.BackgroundColor = Color.Transparent;
                    spinner.Margin = new Thickness(0, 2);
                    break;
                case Device.iOS:
                    layoutBar.Padding = new Thickness(0, 2);
                    break;
            }

            layoutBar.Children.Add(spinner);
            layoutBar.Children.Add(progressBar);
            layoutBar.Children.Add(cancelButton);
            layout.Children.Add(layoutBar);
        }

        void RefreshViewModel()
        {
            BindingContext = new FilterViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            var viewModel = (BindingContext as FilterViewModel);

            if (shouldUpdateOrdoFilter)
            {
                viewModel.SetUpOrdoFilter();
                shouldUpdateOrdoFilter = false;
            }

            if (shouldUpdateFamiliaFilter)
            {
                viewModel.SetUpFamiliaFilter();
                shouldUpdateFamiliaFilter = false;
            }

            if (shouldUpdateDistributionFilter)
            {
                viewModel.SetUpDistributionFilter();
                shouldUpdateDistributionFilter = false;
            }

            // The snapshot is updated before rebinding, so one change to the setting causes
            // exactly one rebuild.
            if (fullVersionThumbnails != Settings.FullVersionThumbnails)
            {
                fullVersionThumbnails = Settings.FullVersionThumbnails;
                BindingContext = new FilterViewModel();
            }
        }

        private async void OpenClassisFilterList(object sender, EventArgs e)
        {
            var page = new FilterOptionsPage();

            // The option page shares this page's view model, so selections made there change the
            // object that OnAppearing later works on.
            page.BindingContext = BindingContext;
            page.Title = "Filter Classis";

            // Binds the option page's named ListView to one collection, which lets a single page
            // type serve the classis, ordo and familia levels.
            page.FindByName<ListView>("filterListView").SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ClassisFilterEntries");

            await Navigation.PushAsync(page);

            // PushAsync finishes once the push is done, not when the user returns, so the flag is
            // already set when this page appears again.
            shouldUpdateOrdoFilter = true;
        }

        private async void OpenOrdoFilterList(object sender, EventArgs e)
        {
            var page = new FilterOptionsPage();

            page.BindingContext = BindingContext;
            page.Title = "Filter Ordo";

            page.FindByName<ListView>("filterListView").SetBinding(ItemsView<Cell>.ItemsSourceProperty, "OrdoFilterEntries");

            await Navigation.PushAsync(page);

            shouldUpdateFamiliaFilter = true;
        }

        private async void OpenFamiliaFilterList(object sender, EventArgs e)
        {
            var page = new FilterOptionsPage();

            page.BindingContext = BindingContext;
            page.Title = "Filter Familia";

            page.FindByName<ListView>("filterListView").SetBinding(ItemsView<Cell>.ItemsSourceProperty, "FamiliaFilterEntries");

            await Navigation.PushAsync(page);

            shouldUpdateDistributionFilter = true;
        }

        private async void OpenDistributionFilterList(object sender, EventArgs e)
        {
            var page = new FilterOptionsDistributionPage();

            page.BindingContext = BindingContext;
            page.Title = "Filter Distribution";

            page.FindByName<ListView>("filterListView").SetBinding(ItemsView<Cell>.ItemsSourceProperty, "DistributionFilterEntries");

            // Distribution is the last level, so no later filter is marked for rebuilding.
            await Navigation.PushAsync(page);
        }

        /// <summary>
        /// Recounts the species on the current view model when the switch changes.
        /// </summary>
        private void SimilarSwitchToggled(object sender, EventArgs e)
        {
            (BindingContext as FilterViewModel).SetSpeciesCount();
        }
    }
}
