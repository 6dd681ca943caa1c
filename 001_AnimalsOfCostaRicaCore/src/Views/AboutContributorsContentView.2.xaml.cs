using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Views
{
    public partial class AboutContributorsContentView : ContentView
    {
        

    }
}
