/*
 * Code-behind that builds a Xamarin.Forms content view from its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AboutCoAuthorsContentView : ContentView
	{
		public AboutCoAuthorsContentView()
		{
			// Creates the elements declared in the XAML, so it must run first.
			InitializeComponent();
		}
	}
}
