using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core {
    
    
    public partial class ClassisView : ContentView {
        
        public ClassisView() {
            // Builds the view from its XAML, which the assembly attribute compiles at build time.
            InitializeComponent();
        }
    }
}
