/*
 * Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

namespace AnimalsOfCostaRica.Core {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpeciesView : ContentView
    {
        public SpeciesView()
        {
            // Builds the child elements from the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
