/*
 * Binds the settings screen to a new view model each time it appears and, only while it is
 * visible, forwards app-wide progress changes to that view model and refreshes its update button
 * on connectivity changes. Both subscriptions are removed on disappearing, so a hidden page stops
 * reacting.
 */
using System;

using AnimalsOfCostaRica.Core.Views;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        SettingsViewModel _viewModel;

        public SettingsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // _viewModel must be assigned before the subscriptions below, since they attach
            // handlers of this instance.
            BindingContext = _viewModel = new SettingsViewModel();
            App.ProgressBarVM.ProgressChanged += _viewModel.OnProgressChanged;
            Connectivity.ConnectivityChanged += Current_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            // Detaches the same instance attached in OnAppearing, so the app-wide progress event
            // no longer calls it.
            App.ProgressBarVM.ProgressChanged -= _viewModel.OnProgressChanged;
            Connectivity.ConnectivityChanged -= Current_ConnectivityChanged;
            base.OnDisappearing();
        }

        void ShowLanguagePicker(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => languagePicker.Focus());
        }

        private void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // The refresh is queued on the main thread, whatever thread raised the event.
            Device.BeginInvokeOnMainThread(_viewModel.RefreshUpdateButton);
        }

        async void GoToDeveloperOptions(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new DeveloperOptionsPage());
        }
    }
}
