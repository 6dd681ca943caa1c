/*
 * Modal page that shows an image, closes itself from a button, and passes taps to the Slider's
 * ShowInterface callback when the Slider allows it; each time it appears on Android, it rewrites
 * the Slider's StyleId.
 */
using AnimalsOfCostaRica.Core.Controls;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageZoomPage : ContentPage
    {
        public ImageZoomPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            if (!Device.RuntimePlatform.Equals(Device.Android)) return;

            // The StyleId is parsed as an invariant-culture integer and incremented, so "5"
            // becomes "6"; anything non-numeric, including null, becomes "1111" instead.
            var success = int.TryParse(Slider.StyleId, NumberStyles.Integer, CultureInfo.InvariantCulture, out var iStyleId);
            Slider.StyleId = success ? (iStyleId + 1).ToString() : "1111";
        }

        private async void CloseButtonClicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private void ShowInterface(object sender, EventArgs e)
        {
            // The callback runs only when ShouldShowInterface is true and a callback is assigned.
            if (Slider.ShouldShowInterface) Slider.ShowInterface?.Invoke(sender, e);
        }
    }
}
