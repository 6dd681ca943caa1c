/*
 * Connects the search bar to the view model and refreshes the shown content view when content
 * changes or a package is installed. Search text goes through an Rx stream that waits for a
 * half-second pause in typing before it reaches the view model. The constructor gets the view
 * model from the binding context, sets up the search stream, refreshes once and then subscribes to
 * messages.
 */
using System;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Messages;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;


namespace AnimalsOfCostaRica.Core {
	public partial class SearchPage {
		private readonly SearchViewModel _vm;

		/// <summary>
		/// Non-null once the search stream exists, so InitSearch subscribes only once.
		/// </summary>
		private IDisposable _search;

		public SearchPage () {
			InitializeComponent ();

			_vm = (SearchViewModel) BindingContext;
			ProgressBarHelper.AddProgressBar (RootLayout);
			InitSearch ();
			RefreshContent ();

			SubscribeToUpdates ();
		}

		public void ClearSearchProperties () {
			searchBar.Text = string.Empty;
		}

		private void SubscribeToUpdates () {
			MessagingCenter.Subscribe<ContentUpdatedMessage> (this, nameof (ContentUpdatedMessage), obj => RefreshContent ());
			MessagingCenter.Subscribe<PackageInstalledMessage> (this, nameof (PackageInstalledMessage), obj => RefreshContent ());
		}

		private void InitSearch () {
			if (_search == null) {
				// Each keystroke restarts the 0.5 s timer, so typing "frog" quickly sends only
				// "frog", on the context captured at construction.
				_search = Observable.FromEventPattern<TextChangedEventArgs> (searchBar, "TextChanged")
					.Select (x => x.EventArgs.NewTextValue)
					.Throttle (TimeSpan.FromSeconds (0.5))
					.ObserveOn (SynchronizationContext.Current)
					.Subscribe (x => {
							_vm.SearchTextChanged (x);
						}, ex => {
						});
			}
		}

		private void RefreshContent () {
			Device.BeginInvokeOnMainThread (() => {
				App.ProgressBarVM.IsDownloading = false;

				// Views are matched by runtime type name; any other view type is not refreshed.
				switch (currentContent.Content.GetType ().Name) {
					case nameof (GroupingView):
					case nameof (GalleryGroupingView):
						_vm.SearchTextChanged (searchBar.Text);
						break;

					case nameof (ClassisView):
					case nameof (OrdoView):
					case nameof (FamiliaView):
						var vm = currentContent.Content.BindingContext;
						// The view model needs a public parameterless RefreshList; without one,
						// Invoke on the null result throws.
						vm.GetType ().GetRuntimeMethod ("RefreshList", new Type[] { }).Invoke (vm, null);
						break;
				}

				// The forced layout below runs only on iOS.
				if (!Device.RuntimePlatform.Equals (Device.iOS)) {
					return;
				}

				// fixes a layout issue with the segmented control (view mode bar) on iOS 
				// but only when loading from background, so far
				RootLayout.ForceLayout ();
				ForceLayout ();
			});
		}

		private void CurrentContent_OnOnContentChanged (object sender, EventArgs e) {
			currentContent.IsVisible = true;
		}
	}
}
