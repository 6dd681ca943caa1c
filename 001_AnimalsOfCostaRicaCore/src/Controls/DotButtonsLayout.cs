/*
 * Builds a centred horizontal row of dotCount DotButtons spaced 3 units apart. Each dot is dotSize
 * square and is tagged with its position and a reference back to this layout.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Controls
{
	public class DotButtonsLayout : StackLayout
	{
		public DotButton[] dots;

		public DotButtonsLayout(int dotCount, Color bgColor, Color borderColor, int dotSize, float borderWidth, float radius)
		{
			dots = new DotButton[dotCount];
			Orientation = StackOrientation.Horizontal;
			VerticalOptions = LayoutOptions.Center;
			HorizontalOptions = LayoutOptions.Center;
			Spacing = 3f;

			for (int i = 0; i < dotCount; i++)
			{
				dots[i] = new DotButton
				{
					HeightRequest = dotSize,
					WidthRequest = dotSize,
					BackgroundColor = bgColor,
					BorderWidth = borderWidth,
					BorderColor = borderColor,
					Radius = radius
				};
				dots[i].index = i;
				dots[i].layout = this;

				Children.Add(dots[i]);
			}
			// dotCount must be at least 1 for this index to exist. The first dot is filled with
			// the border colour while the others keep bgColor; with three dots, only index 0
			// differs.
			dots[0].BackgroundColor = borderColor;
		}
	}
}
