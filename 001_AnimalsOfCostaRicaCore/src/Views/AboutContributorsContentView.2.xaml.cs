using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutContributorsContentView : ContentView
    {
        

    }
}
