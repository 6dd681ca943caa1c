/*
 * Page that adds a progress bar to its root layout once built, and asks its view model to refresh
 * its content every time the page appears.
 */
using Acr.UserDialogs;
using AnimalsOfCostaRica.Core.Helpers;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeenPage : ContentPage
    {
        SeenViewModel ViewModel { get => (SeenViewModel)BindingContext; }

        public SeenPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates RootLayout from the XAML.
            ProgressBarHelper.AddProgressBar(RootLayout);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.RefreshContent();
        }
    }
}
