/*
 * Displays a page for one species by storing it at construction and binding a new view model built
 * from it each time the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpeciesSimilarPage : ContentPage
    {
        private readonly Species _model;

        public SpeciesSimilarPage(Species model)
        {
            _model = model;

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Assigned here rather than in the constructor, so every return to the page replaces
            // the previous view model.
            BindingContext = new SpeciesSimilarViewModel(_model);
        }
    }
}
