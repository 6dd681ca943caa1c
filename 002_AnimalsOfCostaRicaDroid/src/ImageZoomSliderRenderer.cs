/*
 * Hosts a full-screen, swipeable image gallery for an ImageZoomSliderView: it inflates a layout
 * holding a MyViewPager, a row of dot indicators and a close button, feeds the pager an
 * ImageZoomSliderAdapter built from the element's image paths, and routes the adapter's gesture
 * events back into its own handlers. The interface state in _isInterfaceVisible and
 * _shouldHideInterfaceAfterScroll is shared by tap toggling, scroll handling and the long-press
 * overlay. Zooming in stops swiping until the image scales back. Page changes update the dots and
 * run the element's CurrentIndexChangedCommand, and the close button restores portrait orientation
 * before notifying the element.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using AnimalsOfCostaRica.Core.Controls;
using AnimalsOfCostaRica.Droid.Helpers;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Android.Widget.Button;
using Color = Android.Graphics.Color;
using RelativeLayout = Android.Widget.RelativeLayout;

namespace AnimalsOfCostaRica.Droid
{
    [Core.Preserve (AllMembers = true)]
	public class ImageZoomSliderRenderer : ViewRenderer
	{
		/// <summary>
		/// Set when a drag reveals a hidden interface, so it can be hidden again once the scroll
		/// ends.
		/// </summary>
		private bool _shouldHideInterfaceAfterScroll;
		private ImageZoomSliderView _formsControl;
		private MyViewPager _sliderView;
		private ImageZoomSliderAdapter _sliderAdapter;
		private Button _closeButton;
		private LinearLayout _dotIndicators;
		private bool _isInterfaceVisible = true;

		public ImageZoomSliderRenderer (Context context) : base (context)
		{
		}

        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            if (!(Element is ImageZoomSliderView))
            {
                return;
            }

            _formsControl = (ImageZoomSliderView)Element;

            // Sensor orientation lets the gallery turn with the device; CloseButtonClicked sets it
            // back to portrait.
            CrossCurrentActivity.Current.Activity.RequestedOrientation = ScreenOrientation.Sensor;

            // Handlers are detached from the adapter, pager and button still held in fields from
            // the previous call.
            if (e.OldElement != null)
            {
                if (e.OldElement is ImageZoomSliderView oldControl && oldControl.ShowInterface != null) oldControl.ShowInterface -= ShowInterface;
                _sliderAdapter.OnLongPress -= ShowExifOverlay;
                _sliderAdapter.OnTapped -= ToggleInterface;
                _sliderAdapter.OnScaleBackToOriginal -= SliderViewCanSwipe;
                _sliderAdapter.OnZoomScale -= SliderViewCanNotSwipe;
                _sliderView.PageSelected -= PageSelected;
                _sliderView.PageScrollStateChanged -= PageScrollStateChanged;
                _closeButton.Click -= CloseButtonClicked;
            }

            if (e.NewElement == null) return;

            // Preloading runs in the background and is not awaited, so setup continues while the
            // images are fetched one after another.
            Task.Run(async () => {
                var helper = new ImageHelper();
                foreach (var imagePath in _formsControl.ImagePaths)
                {
                    await helper.PreLoadAsync(imagePath);
                }
            });

            _formsControl.ShowInterface += ShowInterface;

            // The adapter's handlers are attached before it is given to the pager, because each
            // page copies them when it is created.
            _sliderAdapter = new ImageZoomSliderAdapter(_formsControl.ImagePaths.ToList());  
            _sliderAdapter.OnLongPress += ShowExifOverlay;
            _sliderAdapter.OnTapped += ToggleInterface;
            _sliderAdapter.OnScaleBackToOriginal += SliderViewCanSwipe;
            _sliderAdapter.OnZoomScale += SliderViewCanNotSwipe;

            var inflater = Android.App.Application.Context.GetSystemService("layout_inflater") as LayoutInflater;
            if (inflater == null) return;

            var view = inflater.Inflate(Resource.Layout.ImageZoomSlider, null) as RelativeLayout;
            if (view == null) return;

            _dotIndicators = view.FindViewById<LinearLayout>(Resource.Id.DotIndicators);

            // One dot per image path: a 5-unit circle with a 1-unit white outline and 1.5-unit
            // margins on each side, all scaled by density; only the first dot starts filled white.
            for (var x = 0; x < _formsControl.ImagePaths.Count; x++)
            {
                var indicatorShape = new GradientDrawable();
                indicatorShape.SetShape(ShapeType.Oval);
                indicatorShape.SetColor(Color.Transparent);
                indicatorShape.SetStroke((int)(1 * Context.Resources.DisplayMetrics.Density), Color.White);

                var size = (int)(5 * Context.Resources.DisplayMetrics.Density);
                var horizontalMargin = (int)(1.5 * Context.Resources.DisplayMetrics.Density);
                var layoutParameters = new LinearLayout.LayoutParams(size, size) { RightMargin = horizontalMargin, LeftMargin = horizontalMargin };

                var dot = new Android.Views.View(Android.App.Application.Context);
                if (x == 0) indicatorShape.SetColor(Color.White);
                dot.Background = indicatorShape;
                dot.LayoutParameters = layoutParameters;

                _dotIndicators.AddView(dot);
            }

            _sliderView = view.FindViewById<MyViewPager>(Resource.Id.Slider);

            _sliderView.PageMargin = 20;
            _sliderView.Adapter = _sliderAdapter;
            _sliderView.PageSelected += PageSelected;
            _sliderView.PageScrollStateChanged += PageScrollStateChanged;
            _sliderView.SetCurrentItem(_formsControl.StartingIndex, true);

            _closeButton = view.FindViewById<Button>(Resource.Id.CloseButton);
            _closeButton.Click += CloseButtonClicked;

            // The inflated layout becomes the native control, and PlatformView plus a StyleId of
            // "0" seed the values that PageScrollStateChanged updates after each scroll.
            SetNativeControl(view);
            _formsControl.PlatformView = Control;
            _formsControl.StyleId = "0";
        }

        private void CloseButtonClicked(object sender, EventArgs e)
        {
            CrossCurrentActivity.Current.Activity.RequestedOrientation = ScreenOrientation.Portrait;
            _formsControl.OnCloseButtonClicked(sender, e);
        }

        private void SliderViewCanSwipe(object sender, EventArgs e)
        {
            _sliderView.CanSwipe = true;
        }

        private void SliderViewCanNotSwipe(object sender, EventArgs e)
        {
            _sliderView.CanSwipe = false;
        }

        private void PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            // Every dot is cleared to transparent and only the one at the new position is filled
            // white.
            for (var x = 0; x < _dotIndicators.ChildCount; x++)
            {
                var childView = _dotIndicators.GetChildAt(x);
                var shape = childView.Background as GradientDrawable;
                if (shape == null) continue;

                shape.SetColor(Color.Transparent);
                if (x == e.Position) shape.SetColor(Color.White);
                childView.Background = shape;
                childView.Invalidate();
            }

            // The new index goes to the element's command after the dots are redrawn.
            _formsControl.CurrentIndexChangedCommand.Execute(e.Position);
        }

        private void PageScrollStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            // States follow ViewPager: 0 is idle and 1 is dragging; any other state, such as
            // settling, is ignored.
            switch (e.State)
            {
                case 0: // Scroll finished
                    if (_shouldHideInterfaceAfterScroll)
                    {
                        ToggleInterface(this, new EventArgs());
                        _shouldHideInterfaceAfterScroll = false;
                    }
                    // StyleId is used as a numeric string and raised by one after every finished
                    // scroll, e.g. "0" becomes "1", with PlatformView reassigned alongside it.
                    _formsControl.StyleId = (int.Parse(_formsControl.StyleId) + 1).ToString();
                    _formsControl.PlatformView = Control;
                    break;
                case 1: // Scroll started
                    // A drag while the interface is hidden reveals it and sets the flag that hides
                    // it again when the scroll ends, so the dots and button show only for the
                    // length of the swipe.
                    if (!_isInterfaceVisible)
                    {
                        ToggleInterface(this, new EventArgs());
                        _shouldHideInterfaceAfterScroll = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handler for the element's ShowInterface event; it sets the same state as the visible
        /// branch of ToggleInterface.
        /// </summary>
        private void ShowInterface(object sender, EventArgs e)
        {
            _dotIndicators.Visibility = ViewStates.Visible;
            _closeButton.Visibility = ViewStates.Visible;
            _dotIndicators.Invalidate();
            _closeButton.Invalidate();
            _isInterfaceVisible = true;
        }

        private void HideInterface()
        {
            _dotIndicators.Visibility = ViewStates.Gone;
            _closeButton.Visibility = ViewStates.Gone;
            _dotIndicators.Invalidate();
            _closeButton.Invalidate();
            _isInterfaceVisible = false;
        }

        /// <summary>
        /// Flips both views between Visible and Gone and keeps _isInterfaceVisible in step, which
        /// PageScrollStateChanged and ShowExifOverlay read.
        /// </summary>
        private void ToggleInterface(object sender, EventArgs e)
        {
            if (_isInterfaceVisible)
            {
                _dotIndicators.Visibility = ViewStates.Gone;
                _closeButton.Visibility = ViewStates.Gone;
                _dotIndicators.Invalidate();
                _closeButton.Invalidate();
                _isInterfaceVisible = false;
            }
            else
            {
                _dotIndicators.Visibility = ViewStates.Visible;
                _closeButton.Visibility = ViewStates.Visible;
                _dotIndicators.Invalidate();
                _closeButton.Invalidate();
                _isInterfaceVisible = true;
            }
        }

        private void ShowExifOverlay(object sender, EventArgs e)
        {
            // The visibility before the overlay is stored on the element first, since
            // HideInterface then forces it to false.
            _formsControl.ShouldShowInterface = _isInterfaceVisible;
            HideInterface();
            _formsControl.IsOverlayVisible = true;
        }
    }
}
