/*
 * Renders the shared BlurStackLayout as a native BlurView on API levels above 16, with a blur
 * radius of 15 and a black overlay at 60% alpha. On older devices it draws a translucent black
 * background with no blur. Whenever the Forms control's ViewToBlur changes, the renderer hands
 * that view to the BlurView and redraws.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AnimalsOfCostaRica.Core;
using Xamarin.Forms.Platform.Android;

namespace AnimalsOfCostaRica.Droid
{
    using System;
    using System.ComponentModel;

    [Preserve(AllMembers = true)]
    public class BlurStackLayoutRenderer : ViewRenderer
    {
        private Core.Controls.BlurStackLayout _formsControl;
        private BlurView _blurView;

        public BlurStackLayoutRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            _formsControl = Element as Core.Controls.BlurStackLayout;

            if ((int)Build.VERSION.SdkInt > 16)
            {
                _blurView = new BlurView(Context);
                _blurView.SetBlurRadius(15);
                _blurView.SetOverlayColor(Xamarin.Forms.Color.Black.MultiplyAlpha(0.6).ToAndroid());
                SetNativeControl(_blurView);
            }
            else
            {
                SetBackgroundColor(Android.Graphics.Color.Black);

                // Drawable alpha runs from 0 to 255, so 60 is roughly a quarter opaque.
                Background.Alpha = 60;
            }

        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (!e.PropertyName.Equals(Core.Controls.BlurStackLayout.ViewToBlurChangedProperty.PropertyName)) return;
            // _blurView is never created on these API levels, so this guard matches the branch
            // taken in OnElementChanged.
            if ((int) Build.VERSION.SdkInt <= 16) return;

            var blurredView = (View) _formsControl.ViewToBlur;
            _blurView.SetBlurredView(blurredView);
            _blurView.Invalidate();
        }
    }
}
