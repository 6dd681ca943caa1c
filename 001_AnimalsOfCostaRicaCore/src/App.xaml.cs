/*
 * Loads the XAML resources, then shows the shared home page, which is created on first use.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace AnimalsOfCostaRica.Core
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = Home;
        }
    }
}
