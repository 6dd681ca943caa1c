/*
 * Supplies the pages of a ViewPager, each an inflated layout holding one zoomable image loaded
 * from the path at its position. The adapter has no gesture logic of its own: it passes on the
 * four events of every page's ImageZoomView by attaching its public events' current handlers when
 * a page is created and removing them when the page is destroyed. CurrentPage holds the most
 * recently created page, which need not be the one on screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using AnimalsOfCostaRica.Droid.Helpers;
using Java.Lang;
using AnimalsOfCostaRica.Core;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve(AllMembers = true)]
	public class ImageZoomSliderAdapter : PagerAdapter
	{
		private readonly List<string> _imagePaths;
        public LinearLayout CurrentPage { get; set; }

        public event EventHandler OnLongPress;
        public event EventHandler OnTapped;
        public event EventHandler OnScaleBackToOriginal;
        public event EventHandler OnZoomScale;

        public override int Count => _imagePaths.Count;

		public ImageZoomSliderAdapter (List<string> imagePaths)
		{
			_imagePaths = imagePaths;
		}

		public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
		{
			// InstantiateItem returns the page's root view as its key object, so an identity check
			// is enough.
			return view == (LinearLayout)objectValue;
		}

		public override Java.Lang.Object InstantiateItem (ViewGroup container, int position)
		{
			var inflater = Application.Context.GetSystemService ("layout_inflater") as LayoutInflater;
			var itemView = inflater.Inflate (Resource.Layout.ImageZoomSliderItem, container, false);

			var imageView = itemView.FindViewById<ImageZoomView> (Resource.Id.ImageZoomView);
            imageView.SetMaxZoom(20f);
            // This copies the adapter event's current delegate list onto the view, so only
            // handlers attached to the adapter before the page is created will fire for it.
            imageView.OnLongPress += OnLongPress;
			imageView.OnTapped += OnTapped;
			imageView.OnScaleBackToOriginal += OnScaleBackToOriginal;
			imageView.OnZoomScale += OnZoomScale;

            // The image loads in the background without being awaited, so the page is returned at
            // once and fills in later.
            Task.Run(async () => {
                var imageHelper = new ImageHelper();
                return await imageHelper.LoadImageViewAsync(_imagePaths[position], imageView);
            });

            ((ViewPager)container).AddView(itemView);
            CurrentPage = (LinearLayout)itemView;

			return itemView;
		}

		public override void DestroyItem (ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			var itemView = (LinearLayout)objectValue;
			var imageView = itemView.FindViewById<ImageZoomView> (Resource.Id.ImageZoomView);
			// Removing the same delegates detaches the page from the handlers it was given.
			imageView.OnLongPress -= OnLongPress;
			imageView.OnTapped -= OnTapped;
			imageView.OnScaleBackToOriginal -= OnScaleBackToOriginal;
			imageView.OnZoomScale -= OnZoomScale;

			((ViewPager)container).RemoveView (itemView);
		}
	}
}
