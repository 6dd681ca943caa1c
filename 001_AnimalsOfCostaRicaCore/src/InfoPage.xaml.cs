/*
 * Scrolls the page to the disclaimer label whenever the bound InfoViewModel raises
 * OnWikipediaHistoryToggled, subscribing only while the page is visible.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InfoPage : ContentPage
	{
	    public InfoPage()
		{
			InitializeComponent();
		}

	    protected override void OnAppearing()
	    {
	        base.OnAppearing();
	        // BindingContext must already be an InfoViewModel here, or the cast throws.
	        var vm = (InfoViewModel)BindingContext;
	        vm.OnWikipediaHistoryToggled += wikipediaHistoryToggled;
	    }

	    protected override void OnDisappearing()
	    {
	        var vm = (InfoViewModel)BindingContext;
	        // Unsubscribing stops the view model from holding onto this page.
	        vm.OnWikipediaHistoryToggled -= wikipediaHistoryToggled;
	        base.OnDisappearing();
	    }

	    private void wikipediaHistoryToggled(object sender, EventArgs e)
	    {
	        scrollView.ScrollToAsync(disclaimerLabel, ScrollToPosition.Start, true);
	    }
	}
}
