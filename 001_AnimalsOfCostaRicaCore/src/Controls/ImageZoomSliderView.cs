/*
 * A ContentView that exposes an image viewer's state as bindable properties: the list of image
 * paths, a starting index, a command slot for index changes, an overlay visibility flag and an
 * object slot for a platform view. The bindable setters skip equal values and otherwise store the
 * value and notify. ShouldShowInterface is a plain field with its own notification. A close click
 * is passed through OnCloseButtonClicked to the CloseButtonClicked event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Controls
{
	public class ImageZoomSliderView : ContentView
	{
		public event EventHandler CloseButtonClicked;
		/// <summary>
		/// This is a public delegate field rather than an event, so any code that holds it can
		/// invoke it or replace all handlers by assigning to it.
		/// </summary>
		public EventHandler ShowInterface;

		public static readonly BindableProperty CurrentIndexChangedCommandProperty =
			BindableProperty.Create(propertyName: nameof(CurrentIndexChangedCommand),
									returnType: typeof(ICommand),
									declaringType: typeof(ImageZoomSliderView),
									defaultValue: null,
									defaultBindingMode: BindingMode.TwoWay);

		public ICommand CurrentIndexChangedCommand
		{
			get => (ICommand)GetValue(CurrentIndexChangedCommandProperty);
			set
			{
				if (Equals(CurrentIndexChangedCommand, value))
					return;
				SetValue(CurrentIndexChangedCommandProperty, value);
				OnPropertyChanged(nameof(CurrentIndexChangedCommand));
			}
		}

		/// <summary>
		/// The default List is created once, when the property is registered, so every view that
		/// never sets ImagePaths reads that same list instance.
		/// </summary>
		public static readonly BindableProperty ImagePathsProperty =
			BindableProperty.Create(propertyName: nameof(ImagePaths),
									returnType: typeof(IList<string>),
									declaringType: typeof(ImageZoomSliderView),
									defaultValue: new List<string>(),
									defaultBindingMode: BindingMode.TwoWay);

		public IList<string> ImagePaths
		{
			get => (IList<string>)GetValue(ImagePathsProperty);
			set
			{
				// For a List<string>, Equals compares references, so a different list with the
				// same paths is still stored and notified.
				if (Equals(ImagePaths, value))
					return;
				SetValue(ImagePathsProperty, value);
				OnPropertyChanged(nameof(ImagePaths));
			}
		}

		/// <summary>
		/// Holds an EventHandler under the event's name. The CloseButtonClicked event itself is
		/// field-like, so handlers added with += do not pass through this property.
		/// </summary>
		public static readonly BindableProperty CloseButtonClickedProperty =
			BindableProperty.Create(propertyName: nameof(CloseButtonClicked),
									returnType: typeof(EventHandler),
									declaringType: typeof(ImageZoomSliderView),
									defaultValue: null,
									defaultBindingMode: BindingMode.TwoWay);

		public static readonly BindableProperty IsOverlayVisibleProperty =
			BindableProperty.Create(propertyName: nameof(IsOverlayVisible),
									returnType: typeof(bool),
									declaringType: typeof(ImageZoomSliderView),
									defaultValue: false,
									defaultBindingMode: BindingMode.TwoWay);

		public bool IsOverlayVisible
		{

			get => (bool)GetValue(IsOverlayVisibleProperty);
			set
			{
				if (IsOverlayVisible == value)
					return;
				SetValue(IsOverlayVisibleProperty, value);
				OnPropertyChanged(nameof(IsOverlayVisible));
			}
		}

		public static readonly BindableProperty PlatformViewProperty =
			BindableProperty.Create(propertyName: nameof(PlatformView),
									returnType: typeof(object),
									declaringType: typeof(ImageZoomSliderView),
									defaultValue: null,
									defaultBindingMode: BindingMode.TwoWay);

		public object PlatformView
		{

			get => GetValue(PlatformViewProperty);
			set
			{
				if (Equals(PlatformView, value))
					return;
				SetValue(PlatformViewProperty, value);
				OnPropertyChanged(nameof(PlatformView));
			}
		}

		/// <summary>
		/// Backing field kept outside the bindable property system, so it has no default-value or
		/// binding support beyond the PropertyChanged raised below.
		/// </summary>
		bool _shouldShowInterface;

		public bool ShouldShowInterface
		{
			get => _shouldShowInterface;
			set
			{
				if (_shouldShowInterface == value)
					return;
				_shouldShowInterface = value;
				OnPropertyChanged(nameof(ShouldShowInterface));
			}
		}

		public static readonly BindableProperty StartingIndexProperty =
			BindableProperty.Create(propertyName: nameof(StartingIndex),
									returnType: typeof(int),
									declaringType: typeof(ImageZoomSliderView),
									defaultValue: 0,
									defaultBindingMode: BindingMode.TwoWay);

		public int StartingIndex
		{
			get => (int)GetValue(StartingIndexProperty);
			set
			{
				if (StartingIndex == value)
					return;
				SetValue(StartingIndexProperty, value);
				OnPropertyChanged(nameof(StartingIndex));
			}
		}

		public void OnCloseButtonClicked(object sender, EventArgs e)
		{
			// Matches the EventHandler signature so it can be attached to a button's Clicked. It
			// forwards the original sender and args unchanged and does nothing when no handler is
			// subscribed.
			CloseButtonClicked?.Invoke(sender, e);
		}
	}
}
