/*
 * Page that keeps the species given at construction and binds a view model built from it once the
 * page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpeciesDistributionPage : ContentPage
    {
        private readonly Species model;
        private SpeciesDistributionViewModel viewModel;

        public SpeciesDistributionPage(Species model)
        {
            this.model = model;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The ?? assignment builds the view model only on the first appearance; later
            // appearances rebind that same instance.
            BindingContext = viewModel ?? (viewModel = new SpeciesDistributionViewModel(model));
        }
    }
}
