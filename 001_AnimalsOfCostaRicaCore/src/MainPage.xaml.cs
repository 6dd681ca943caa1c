/*
 * Builds the app's main tabbed screen and adjusts it per platform. On Android it adds
 * overflow-menu items that push the purchase, restore, settings and about pages onto the
 * navigation stack. On iOS it gives the existing tabs icons and adds those same pages as extra
 * tabs. The back button is always swallowed: on the search tab it triggers the shown view's own
 * back action or clears the search, and on other tabs it returns to the previously shown tab.
 */
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core {
    public partial class MainPage : TabbedPage {

        /// <summary>
        /// Holds the tab that was shown before the latest tab switch and is set only in
        /// OnPropertyChanging; it stays null until the first switch.
        /// </summary>
        private Page previousPage;

        public MainPage() {

            InitializeComponent();

            // Platforms other than Android and iOS get neither setup.
            switch (Device.RuntimePlatform) {
                case Device.Android:
                    ConfigureForAndroid();
                    break;
                case Device.iOS:
                    ConfigureForIos();
                    break;
            }
        }

        /// <summary>
        /// Returns true on every path, so the system's default back handling never runs.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            if (!(Application.Current.MainPage is NavigationPage navigationPage))
                return true;
            if (!(navigationPage.CurrentPage is MainPage mainPage))
                return true;

            Page currentPage = mainPage.CurrentPage;
            if (currentPage?.GetType() == typeof(SearchPage)) {
                // The search page shows its current sub-view inside the ContentView named
                // "currentContent", and that sub-view decides what back does.
                View currentView = ((SearchPage) currentPage).Content.FindByName<ContentView>("currentContent").Content;
                
                if (currentView?.GetType() != typeof(ClassisView))
                    if (currentView?.GetType() != typeof(GroupingView))
                        if (currentView?.GetType() != typeof(GalleryGroupingView)) {
                            // Other sub-views expose a "NavigationBarBackGesture" tap recognizer
                            // on their view model, which is read by reflection; running its
                            // command performs that view's own back step.
                            object viewModel = currentView?.BindingContext;
                            (viewModel?.GetType().GetRuntimeProperty("NavigationBarBackGesture").GetValue(viewModel) as TapGestureRecognizer)?.Command.Execute(null);
                        }
                // The two grouping views are handled by clearing the search state instead.
                if (currentView?.GetType() == typeof(GroupingView) || currentView?.GetType() == typeof(GalleryGroupingView))
                    (currentPage as SearchPage)?.ClearSearchProperties();
            }
            else if (previousPage != null)
                CurrentPage = previousPage;
            
            return true;
        }

        protected override void OnPropertyChanging(string propertyName = null) {
            base.OnPropertyChanging(propertyName);

            // The change has not happened yet at this point, so CurrentPage still returns the tab
            // being left.
            if (propertyName.Equals("CurrentPage")) {
                previousPage = CurrentPage;
            }
        }

        private void ConfigureForAndroid() {
            BarTextColor = Color.White;

            // Secondary items go into the Android overflow menu, and their Priority values 0 to 3
            // set the order.
            ToolbarItems.Add(new ToolbarItem {
                Text = "Purchase Packages",
                Priority = 0,
                Order = ToolbarItemOrder.Secondary,
                Command = new Command(async () => {
                    await Navigation.PushAsync(new PackagePurchasePage());
                })
            });

            ToolbarItems.Add(new ToolbarItem {
                Text = "Restore Purchases",
                Priority = 1,
                Order = ToolbarItemOrder.Secondary,
                Command = new Command(async () => {
                    await Navigation.PushAsync(new RestorePurchasePage());
                })
            });

            ToolbarItems.Add(new ToolbarItem {
                Text = "Settings",
                Priority = 2,
                Order = ToolbarItemOrder.Secondary,
                Command = new Command(async () => {
                    await Navigation.PushAsync(new SettingsPage());
                })
            });

            ToolbarItems.Add(new ToolbarItem {
                Text = "About",
                Priority = 3,
                Order = ToolbarItemOrder.Secondary,
                Command = new Command(async () => {
                    await Navigation.PushAsync(new AboutPage(false));
                })
            });
        }

        private void ConfigureForIos() {
            searchView.IconImageSource = "ic_list_white";
            filterView.IconImageSource = "ic_filter_list_white";
            favouritesView.IconImageSource = "ic_star_white";
            seenView.IconImageSource = "ic_remove_red_eye_white";
            // On iOS these pages become tabs next to the four content tabs instead of being
            // pushed.
            Children.Add(new PackagePurchasePage {
                IconImageSource = "ic_shopping_cart_white"
            });
            Children.Add(new RestorePurchasePage {
                IconImageSource = "ic_sync_white"
            });
            Children.Add(new SettingsPage {
                IconImageSource = "ic_settings_white"
            });
            Children.Add(new AboutPage(false) {
                IconImageSource = "ic_help_white"
            });
        }
    }
}
