/*
 * A tappable circular box that raises Clicked with itself as sender, so a handler can read the
 * index and layout fields that DotButtonsLayout fills in.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Controls
{
	public class DotButton : CircularBoxView
	{
		public delegate void ClickHandler(DotButton sender);

		public event ClickHandler Clicked;

		public int index;

		public DotButtonsLayout layout;

		public DotButton()
		{
			TapGestureRecognizer onClickGesture = new TapGestureRecognizer();

			onClickGesture.Command = new Command(() =>
			{
				if (Clicked != null)
				{
					Clicked(this);
				}
			});

			GestureRecognizers.Add(onClickGesture);
		}

	}
}
