/*
 * Page that adds a progress bar to its root layout once and refreshes its view model each time it
 * appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AnimalsOfCostaRica.Core.Helpers;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavouritesPage : ContentPage
    {
        /// <summary>
        /// BindingContext must hold a FavouritesViewModel before the page appears.
        /// </summary>
        FavouritesViewModel ViewModel => (FavouritesViewModel)BindingContext;

        public FavouritesPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates RootLayout.
            ProgressBarHelper.AddProgressBar(RootLayout);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.RefreshContent();
        }
    }
}
