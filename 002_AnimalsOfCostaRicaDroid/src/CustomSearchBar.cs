/*
 * Restyles the native Android SearchView behind a Forms SearchBar when an element is attached: a
 * grey cancel button, a top inset, a white rounded frame of fixed height and a moved text field.
 * The inner frame and text field are found by looking up the platform's own view identifiers by
 * name, so these steps depend on that internal layout.
 */
using Android;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using AnimalsOfCostaRica.Core;
using Xamarin.Forms.Platform.Android;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve (AllMembers = true)]
    public class CustomSearchBar : SearchBarRenderer
    {
        public CustomSearchBar(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.SearchBar> e)
        {
            base.OnElementChanged(e);

            Element.CancelButtonColor = Colors.TextGrey;

            var searchView = Control;
            // Top padding is 10 units times the display density; density 2 gives 20 pixels.
            searchView.SetPadding(0, (int)(10 * Context.Resources.DisplayMetrics.Density), 0, 0);
            
            var frameBackground = new GradientDrawable();
            frameBackground.SetShape(ShapeType.Rectangle);

            // Change background color and Corner radius
            frameBackground.SetColor(Android.Graphics.Color.White);
            frameBackground.SetCornerRadius(10);

            var id = searchView.Context.Resources.GetIdentifier("android:id/search_bar", null, null);
            var frame = searchView.FindViewById(id);
            frame.SetBackground(frameBackground);

            // The frame is made full width with a height of 35 units scaled by density.
            frame.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent,
                                                                   (int)(35 * Context.Resources.DisplayMetrics.Density));

            var textViewID = searchView.Context.Resources.GetIdentifier("android:id/search_src_text", null, null);

            var searchText = searchView.FindViewById(textViewID) as AutoCompleteTextView;

            searchText.SetY((frame.GetY() + (frame.Height / 2) + 3.5f) * Context.Resources.DisplayMetrics.Density);
        }
    }
}
