/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from its build-time-compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThumbPhotoCarouselView : ContentView
    {
        public ThumbPhotoCarouselView()
        {
            // Builds the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
