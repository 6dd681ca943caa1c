using Android.Content;
using Android.Widget;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using AnimalsOfCostaRica.Core.Controls;

namespace AnimalsOfCostaRica.Droid
{
     /// <summary>
     /// Renders switch cells with white title text on top of the stock layout.
     /// </summary>
     public class CustomSwitchCellRenderer : SwitchCellRenderer
    {

        protected override Android.Views.View GetCellCore(Xamarin.Forms.Cell item, Android.Views.View convertView, ViewGroup parent, Context context)
        {
            // get a reference to the normal cell view, we'll need it later
            var cell = base.GetCellCore(item, convertView, parent, context);

            // Relies on the stock cell layout: the second child of the root holds the title as its
            // first child; a different layout would break these casts.
            var titleLayout = ((LinearLayout)cell).GetChildAt(1);

            // get the label, it's the first child
            var title = (TextView)((LinearLayout)titleLayout).GetChildAt(0);

            // set the new color
            title.SetTextColor(Color.White);

            return cell;
        }

        public CustomSwitchCellRenderer()
        {
        }
    }
}
