/*
 * Hides both the vertical and horizontal scroll bars of the Forms ScrollView it renders, turning
 * them off each time an element is attached or changed.
 */
using Android.Content;
using AnimalsOfCostaRica.Core;
using Xamarin.Forms.Platform.Android;

namespace AnimalsOfCostaRica.Droid
{
	[Preserve(AllMembers = true)]
	public class NoScrollBarScrollViewRenderer : ScrollViewRenderer
	{
		public NoScrollBarScrollViewRenderer (Context context) : base (context)
		{
		}

		protected override void OnElementChanged (VisualElementChangedEventArgs e)
		{
			base.OnElementChanged (e);


			this.VerticalScrollBarEnabled = false;
			this.HorizontalScrollBarEnabled = false;
		}
	}
}
