/*
 * Code-behind for a content page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpeciesReferencesPage : ContentPage
    {
        public SpeciesReferencesPage()
        {
            // Builds the page's elements from the XAML; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
