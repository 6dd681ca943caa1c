using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = Home;
        }
    }
}
