/*
 * Builds the carousel's item views: each item becomes a cached, downsampled image sized from a
 * shared resource, shows that item's ImageSource and runs a zoom command when tapped.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    public partial class SpeciesGeneralPage : ContentPage
    {
        public SpeciesGeneralPage()
        {
            InitializeComponent();
            // Passing the factory method rather than a single view means the template creates a
            // fresh image and gesture for each item.
            speciesCarousel.ItemTemplate = new DataTemplate(CreateSpeciesImageTemplate);
        }

        private object FindStaticResource(string key)
        {
            // Page-level resources take precedence; otherwise the application dictionary is used,
            // and its indexer throws if the key is missing there too.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private object CreateSpeciesImageTemplate()
        {
            var image = new CachedImage
            {
                IsOpaque = true,
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true,
                BitmapOptimizations = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The cast only succeeds if the resource is stored as a double.
            image.DownsampleHeight = (double)FindStaticResource("SpeciesImageHeight");
            image.HeightRequest = (double)FindStaticResource("SpeciesImageHeight");
            image.SetBinding(CachedImage.SourceProperty, new Binding("ImageSource"));

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.OpenZoomViewCommand", source: ThisPage));
            image.GestureRecognizers.Add(tapGesture);

            return image;
        }
    }
}
