/*
 * A ProgressBar with two bindable colours: ProgressColor defaults to Colors.Selection, read when
 * the property is registered, and TrackColor defaults to the hex colour #444444.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Controls
{
	public class ColorfulProgressBar : ProgressBar
	{
		public static readonly BindableProperty ProgressColorProperty =
			BindableProperty.Create(propertyName: nameof(ProgressColor),
									returnType: typeof(Color),
									declaringType: typeof(ColorfulProgressBar),
									defaultValue: Colors.Selection,
									defaultBindingMode: BindingMode.TwoWay);

		/// <summary>
		/// The wrapper has only a getter, so this value can change only through SetValue or a
		/// binding on ProgressColorProperty.
		/// </summary>
		public Color ProgressColor
		{

			get => (Color)GetValue(ProgressColorProperty);
		}

		public static readonly BindableProperty TrackColorProperty =
			BindableProperty.Create(propertyName: nameof(TrackColor),
									returnType: typeof(Color),
									declaringType: typeof(ColorfulProgressBar),
									defaultValue: Color.FromHex("#444444"),
									defaultBindingMode: BindingMode.TwoWay);

		public Color TrackColor
		{

			get => (Color)GetValue(TrackColorProperty);
		}

	}
}
