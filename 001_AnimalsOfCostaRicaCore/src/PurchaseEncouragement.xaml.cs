/*
 * Modal page encouraging purchases: closing it pops the modal, while choosing packages pops it and
 * then replaces the app's root page with a navigation page around PackagePurchasePage.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchaseEncouragement : ContentPage
    {
        public PurchaseEncouragement()
        {
            InitializeComponent();
        }

        private async void CloseModal(Object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PopModalAsync();
        }

        private async void ShowPurchasePackages(Object sender, EventArgs e)
        {
            // Popping first dismisses the modal from the current stack before that stack's root
            // page is replaced.
            await Application.Current.MainPage.Navigation.PopModalAsync();
            Application.Current.MainPage = new MyNavigationPage(new PackagePurchasePage()) 
            { 
                BarTextColor = Color.White,
                BarBackgroundColor = Colors.NavigationBar
            };
        }

        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage.Navigation.PopModalAsync();
            // Returning true marks the back press as handled, so the default back navigation does
            // not also run.
            return true;
        }
    }
}
