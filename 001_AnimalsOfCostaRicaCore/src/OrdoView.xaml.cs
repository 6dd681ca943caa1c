/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from its XAML markup.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public partial class OrdoView : ContentView
    {
        public OrdoView() {
            // Builds the XAML-declared elements; they exist only after this call.
            InitializeComponent();
        }
    }
}
