/*
 * Draws a Forms ColorfulProgressBar on Android with flat colours: the filled part of the bar uses
 * the element's ProgressColor and the unfilled track uses TrackColor. Colours are applied when an
 * element is attached and again whenever either of those two bindable properties changes. Both
 * paths convert the Forms colour with ToAndroid and pass it to one of two private helpers that
 * replace the native bar's drawables.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using AnimalsOfCostaRica.Core.Controls;
using AnimalsOfCostaRica.Core;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;
using ProgressBarRenderer = Xamarin.Forms.Platform.Android.ProgressBarRenderer;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve (AllMembers = true)]
    public class ColorfulProgressBarRenderer : ProgressBarRenderer
    {
        public ColorfulProgressBarRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ProgressBar> e)
        {
            base.OnElementChanged(e);

            // The as cast yields null for a plain ProgressBar, so only ColorfulProgressBar
            // elements get custom colours; a detached element (NewElement null) also skips the
            // block.
            var customProgressBarView = e.NewElement as ColorfulProgressBar;

            if (customProgressBarView != null && Control != null)
            {
                SetProgressColor(customProgressBarView.ProgressColor.ToAndroid());
                SetTrackColor(customProgressBarView.TrackColor.ToAndroid());
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Each property is checked on its own, so a change to any other property leaves both
            // drawables untouched.
            if (e.PropertyName.Equals(ColorfulProgressBar.ProgressColorProperty.PropertyName))
            {
                var progressBarView = Element as ColorfulProgressBar;
                if (Control != null && progressBarView != null)
                {
                    SetProgressColor(progressBarView.ProgressColor.ToAndroid());
                }
            }

            if (e.PropertyName.Equals(ColorfulProgressBar.TrackColorProperty.PropertyName))
            {
                var progressBarView = Element as ColorfulProgressBar;
                if (Control != null && progressBarView != null)
                {
                    SetTrackColor(progressBarView.TrackColor.ToAndroid());
                }
            }
        }

        private void SetProgressColor(Android.Graphics.Color progressColor)
        {
            ShapeDrawable shape = new ShapeDrawable(new RectShape());
            shape.Paint.Color = progressColor;
            // Wrapping the rectangle in a left-gravity horizontal ClipDrawable lets the bar's
            // level clip it, so only the fraction that matches progress shows, growing from the
            // left.
            Control.ProgressDrawable = new ClipDrawable(shape, GravityFlags.Left, ClipDrawableOrientation.Horizontal);
        }

        private void SetTrackColor(Android.Graphics.Color backgroundColor)
        {
            ShapeDrawable shape = new ShapeDrawable(new RectShape());
            shape.Paint.Color = backgroundColor;
            // The track is the view's background under the clipped progress drawable, so it shows
            // wherever progress has not reached.
            Control.Background = shape;
        }
    }
}
