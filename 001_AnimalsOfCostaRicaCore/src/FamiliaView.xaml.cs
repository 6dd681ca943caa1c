/*
 * Code-behind for a Xamarin.Forms ContentView; InitializeComponent loads its XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    public partial class FamiliaView : ContentView
    {
        public FamiliaView()
        {
            InitializeComponent();
        }
    }
}
