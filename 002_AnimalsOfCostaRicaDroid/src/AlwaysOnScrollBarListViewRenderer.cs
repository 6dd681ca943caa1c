/*
 * Keeps the Android fast-scroll thumb of each rendered Xamarin.Forms ListView visible at all
 * times, rather than only while the list scrolls.
 */
using Android.Content;
using Android.Widget;
using AnimalsOfCostaRica.Core;
using Xamarin.Forms.Platform.Android;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve(AllMembers = true)]
    public class AlwaysOnScrollBarListViewRenderer : ListViewRenderer
    {
        public AlwaysOnScrollBarListViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);

            // The native list exists only after the base call creates it, hence the null check.
            if (Control != null)
            {
                Control.FastScrollAlwaysVisible = true;
            }
        }
    }
}
