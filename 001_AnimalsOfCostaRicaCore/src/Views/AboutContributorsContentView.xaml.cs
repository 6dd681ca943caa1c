/*
 * Code-behind for a XAML content view whose markup is compiled at build time.
 */
using AnimalsOfCostaRica.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutContributorsContentView : ContentView
    {
        public AboutContributorsContentView ()
		{
			// Builds the children declared in the XAML; without this call the view shows nothing.
			InitializeComponent ();
        }
    
    }
}
