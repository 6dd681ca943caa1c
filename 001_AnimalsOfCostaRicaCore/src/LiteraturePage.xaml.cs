/*
 * Xamarin.Forms page whose back button shows App.Home as the main page instead of using default
 * back navigation.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public partial class LiteraturePage : ContentPage
	{
		public LiteraturePage ()
		{
			InitializeComponent ();
		}

        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = App.Home;
            // Returning true marks the back press as handled, so the platform's default back
            // action is skipped.
            return true;
        }
    }
}
