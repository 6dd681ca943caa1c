/*
 * A StackLayout that holds two extra bindable values, an arbitrary object in ViewToBlur and a
 * string in ViewToBlurChanged. Both are registered two-way, so a binding pushes edits back to its
 * source. Each wrapper setter returns early on an unchanged value and otherwise stores the value
 * and raises a change notification.
 */
using System;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Controls
{
	public class BlurStackLayout : StackLayout
	{
		public static readonly BindableProperty ViewToBlurProperty =
			BindableProperty.Create(propertyName: nameof(ViewToBlur),
									returnType: typeof(object),
									declaringType: typeof(BlurStackLayout),
									defaultValue: null,
									defaultBindingMode: BindingMode.TwoWay);

		public object ViewToBlur
		{

			get => GetValue(ViewToBlurProperty);
			set
			{
				if (Equals(ViewToBlur, value))
					return;
				SetValue(ViewToBlurProperty, value);
				OnPropertyChanged(nameof(ViewToBlur));
			}
		}

		public static readonly BindableProperty ViewToBlurChangedProperty =
			BindableProperty.Create(propertyName: nameof(ViewToBlurChanged),
									returnType: typeof(string),
									declaringType: typeof(BlurStackLayout),
									defaultValue: null,
									defaultBindingMode: BindingMode.TwoWay);

		public string ViewToBlurChanged
		{

			get => (string)GetValue(ViewToBlurChangedProperty);
			set
			{
				// Ordinal comparison treats strings that differ only in case as different, so
				// changing "a" to "A" is stored and notified.
				if (String.Equals(ViewToBlurChanged, value, StringComparison.Ordinal))
					return;
				SetValue(ViewToBlurChangedProperty, value);
				OnPropertyChanged(nameof(ViewToBlurChanged));
			}
		}
	}
}
