/*
 * Renders a CircularBoxView on Android as a GradientDrawable background that carries the element's
 * fill colour, border stroke and corner radius. OnElementChanged builds the drawable and caches
 * both the element and the drawable in fields; OnElementPropertyChanged later changes that same
 * drawable for four property names and reassigns it as Background. Border width and radius are
 * given in density-independent units and scaled by the display density, so a width of 2 on a
 * density-3 screen becomes a 6-pixel stroke.
 */
using Android.Content;
using Android.Graphics.Drawables;
using AnimalsOfCostaRica.Core.Controls;
using Xamarin.Forms.Platform.Android;
using System.ComponentModel;
using Xamarin.Forms;
using AnimalsOfCostaRica.Core;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve (AllMembers = true)]
    public class CustomBoxView : BoxRenderer
    {
        private CircularBoxView control;
        private GradientDrawable background;

        public CustomBoxView(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<BoxView> e)
        {
            base.OnElementChanged(e);

            // With no element attached there is nothing to draw, and the fields keep their earlier
            // values.
            if (Element == null)
            {
                return;
            }

            control = Element as CircularBoxView;

            background = new GradientDrawable();
            background.SetColor(control.BackgroundColor.ToAndroid());
            background.SetStroke((int)(control.BorderWidth * Context.Resources.DisplayMetrics.Density), control.BorderColor.ToAndroid());
            background.SetCornerRadius(control.Radius * Context.Resources.DisplayMetrics.Density);
            Background = background;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Property names are matched as literal strings; the colour and width cases both call
            // SetStroke because a stroke takes width and colour together.
            if (e.PropertyName.Equals("BackgroundColor"))
            {
                background.SetColor(control.BackgroundColor.ToAndroid());
                Background = background;
            }

            if (e.PropertyName.Equals("BorderColor"))
            {
                background.SetStroke((int)(control.BorderWidth * Context.Resources.DisplayMetrics.Density), control.BorderColor.ToAndroid());
                Background = background;
            }

            if (e.PropertyName.Equals("BorderWidth"))
            {
                background.SetStroke((int)(control.BorderWidth * Context.Resources.DisplayMetrics.Density), control.BorderColor.ToAndroid());
                Background = background;
            }

            if (e.PropertyName.Equals("Radius"))
            {
                background.SetCornerRadius(control.Radius * Context.Resources.DisplayMetrics.Density);
                Background = background;
            }
        }
    }
}
