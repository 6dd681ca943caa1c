/*
 * Code-behind that builds a Xamarin.Forms content view from its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutMainContentView : ContentView
    {
        public AboutMainContentView()
        {
            // Creates the XAML-declared children; without this call the view stays empty.
            this.InitializeComponent();
        }
    }
}
