/*
 * Builds a download-status row in code: a spinner, a progress bar and a cancel button inside a
 * horizontal StackLayout, all bound to the shared App.ProgressBarVM. Each element's visibility
 * follows the IsDownloading property, and the bar's value follows Progress. AddProgressBar creates
 * fresh controls on every call and appends the row to the given layout, so several pages can each
 * show their own row driven by the same view model.
 */
using AnimalsOfCostaRica.Core.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Helpers
{
    public static class ProgressBarHelper
    {
        public static ColorfulProgressBar CreateProgressBar() 
        {
            var result = new ColorfulProgressBar
            {
                BindingContext = App.ProgressBarVM,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.Center
            };

            result.SetBinding(ColorfulProgressBar.IsVisibleProperty, "IsDownloading");
            result.SetBinding(ColorfulProgressBar.ProgressProperty, "Progress");

            return result;
        }
        public static ActivityIndicator CreateSpinner()
        {
            var result = new ActivityIndicator
            {
                BindingContext = App.ProgressBarVM,
                Color = Colors.Selection,
                IsVisible = false,
                IsRunning = false,
                HeightRequest = 20,
                WidthRequest = 20,
                Margin = new Thickness(5, 0, 0, 0)
            };

            result.SetBinding(ActivityIndicator.IsVisibleProperty, "IsDownloading");
            // Binding both IsVisible and IsRunning to the same property makes the spinner animate
            // only while it is shown.
            result.SetBinding(ActivityIndicator.IsRunningProperty, "IsDownloading");

            return result;
        }
        public static Button CreateCancelButton()
        {
            var cancelButton = new Button
            {
                BindingContext = App.ProgressBarVM,
                Command = new Command(DownloadHelper.CancelCurrentDownload),
                Margin = new Thickness(0, 0, 5, 0),
                Text = "Cancel"
            };

            // Other platforms keep the default button colours and height.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    cancelButton.BackgroundColor = Color.Red;
                    cancelButton.TextColor = Color.White;
                    cancelButton.HeightRequest = 40;
                    break;
                case Device.iOS:
                    cancelButton.TextColor = Color.Red;
                    break;
            }

            // IsVisibleProperty is inherited from VisualElement, so naming it through
            // ColorfulProgressBar still binds the button's own visibility; the same holds for the
            // layout below.
            cancelButton.SetBinding(ColorfulProgressBar.IsVisibleProperty, "IsDownloading");

            return cancelButton;
        }

        public static StackLayout CreateLayout()
        {
            var result = new StackLayout
            {
                BindingContext = App.ProgressBarVM,
                IsVisible = false,
                Margin = new Thickness(0),
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0)
            };

            result.SetBinding(ColorfulProgressBar.IsVisibleProperty, "IsDownloading");

            return result;
        }

        public static void AddProgressBar(StackLayout layout)
        {
            var bottomLayout      = CreateLayout();
            var spinner           = CreateSpinner();
            var progressBar       = CreateProgressBar();
            var cancelButton      = CreateCancelButton();

            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    progressBar.BackgroundColor = Color.Transparent;
                    //Trick to ensure spinner rendering be centered in Android.
                    spinner.Margin  = new Thickness(0, 2, 0, 2);
                    break;
                case Device.iOS:
                    bottomLayout.Padding = new Thickness(0, 2);
                    break;
            }

            // Children appear left to right in this order: spinner, bar, then cancel button.
            bottomLayout.Children.Add(spinner);
            bottomLayout.Children.Add(progressBar);
            bottomLayout.Children.Add(cancelButton);
            layout.Children.Add(bottomLayout);
        }
    }
}
