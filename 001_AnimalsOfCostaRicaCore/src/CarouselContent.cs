/*
 * Plain data holder pairing a photo identifier string with a Xamarin.Forms image source, its
 * members marked as implicitly used.
 */
namespace AnimalsOfCostaRica.Core
{
    using Annotations;
    using Xamarin.Forms;

    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class CarouselContent
    {
        public string PhotoId { get; set; }

        public ImageSource ImageSource { get; set; }
    }
}
