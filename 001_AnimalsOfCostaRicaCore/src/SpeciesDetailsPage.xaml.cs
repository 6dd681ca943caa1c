/*
 * Shows one species' details. The page lazily builds its view model on first appearance and
 * listens to the view model's history-toggle event only while visible, scrolling to the disclaimer
 * label when it fires.
 */
using System;

using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public partial class SpeciesDetailsPage : ContentPage
    {
        readonly Species model;
        SpeciesDetailsViewModel viewModel;

        public SpeciesDetailsPage(Species model)
        {
            this.model = model;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Built only on the first appearance; later appearances reuse the same instance and
            // its state.
            BindingContext = viewModel ?? (viewModel = new SpeciesDetailsViewModel(model));

            viewModel.OnWikipediaHistoryToggled += wikipediaHistoryToggled;
        }

        protected override void OnDisappearing()
        {
            // Pairs with the subscription in OnAppearing so repeated appearances never stack
            // duplicate handlers.
            viewModel.OnWikipediaHistoryToggled -= wikipediaHistoryToggled;

            base.OnDisappearing();
        }

        void wikipediaHistoryToggled(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the animated scroll
            // finishes.
            scrollView.ScrollToAsync(disclaimerLabel, ScrollToPosition.Start, true);
        }
    }
}
