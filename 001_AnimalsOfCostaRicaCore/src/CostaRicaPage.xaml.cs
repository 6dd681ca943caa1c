/*
 * A Xamarin.Forms page whose back button replaces the app's main page with App.Home.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    public partial class CostaRicaPage : ContentPage
    {
        public CostaRicaPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = App.Home;
            // Returning true marks the press as handled, so the default back navigation is
            // skipped.
            return true;
        }
    }
}
