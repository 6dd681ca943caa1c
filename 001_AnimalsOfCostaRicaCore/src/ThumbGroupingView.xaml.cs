using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AnimalsOfCostaRica.Core.Models;

namespace AnimalsOfCostaRica.Core
{
    //Data grouping and binding in listview.
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThumbGroupingView : ContentView
    {

        public ThumbGroupingView (FilterListingViewModel vm, IEnumerable<Grouping<FormattedString, GalleryModel>> list)
		{
            InitializeComponent ();
            // The XAML taps rebind to this view's BindingContext to reach ThumbInfoBtnCommand and
            // OpenItemCommand, so it must be set.
            BindingContext = vm;
            // Each group's Key is a FormattedString shown as its header.
            listView.ItemsSource = list; //set grouped list as source of Listview
        }

    }
}
