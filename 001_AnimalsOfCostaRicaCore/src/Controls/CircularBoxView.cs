/*
 * A BoxView subclass with three bindable appearance values: Radius and BorderWidth are floats that
 * default to 0, and BorderColor defaults to black. All three setters follow one pattern: they
 * return early on an equal value, and otherwise they store the value through SetValue and raise
 * PropertyChanged by name.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Controls
{
	public class CircularBoxView : BoxView
	{
		public static readonly BindableProperty RadiusProperty =
			BindableProperty.Create(propertyName: nameof(Radius),
									returnType: typeof(float),
									declaringType: typeof(CircularBoxView),
									defaultValue: 0f,
									defaultBindingMode: BindingMode.TwoWay);

		public float Radius
		{

			get => (float)GetValue(RadiusProperty);
			set
			{
				// Float equality is exact, so changing 2f to 2.0001f counts as a change. Bindings
				// set the value through SetValue directly and do not pass through this check.
				if (Radius == value)
					return;
				SetValue(RadiusProperty, value);
				OnPropertyChanged(nameof(Radius));
			}
		}

		public static readonly BindableProperty BorderWidthProperty =
			BindableProperty.Create(propertyName: nameof(BorderWidth),
									returnType: typeof(float),
									declaringType: typeof(CircularBoxView),
									defaultValue: 0f,
									defaultBindingMode: BindingMode.TwoWay);

		public float BorderWidth
		{

			get => (float)GetValue(BorderWidthProperty);
			set
			{
				if (BorderWidth == value)
					return;
				SetValue(BorderWidthProperty, value);
				OnPropertyChanged(nameof(BorderWidth));
			}
		}

		public static readonly BindableProperty BorderColorProperty =
			BindableProperty.Create(propertyName: nameof(BorderColor),
									returnType: typeof(Color),
									declaringType: typeof(CircularBoxView),
									defaultValue: Color.Black,
									defaultBindingMode: BindingMode.TwoWay);

		public Color BorderColor
		{

			get => (Color)GetValue(BorderColorProperty);
			set
			{
				// Color equality compares the colour components, so assigning a new Color with the
				// same values returns early.
				if (BorderColor == value)
					return;
				SetValue(BorderColorProperty, value);
				OnPropertyChanged(nameof(BorderColor));
			}
		}
	}
}
