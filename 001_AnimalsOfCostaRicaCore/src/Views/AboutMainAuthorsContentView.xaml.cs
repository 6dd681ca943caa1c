/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutMainAuthorsContentView : ContentView
	{
		public AboutMainAuthorsContentView ()
		{
			// Builds the elements declared in the paired XAML; named children stay null until this
			// runs.
			InitializeComponent ();
		}
	}
}
