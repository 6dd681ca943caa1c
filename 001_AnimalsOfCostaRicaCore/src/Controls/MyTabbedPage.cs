/*
 * A TabbedPage subclass whose parameterless constructor adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Controls
{
	public class MyTabbedPage : TabbedPage
	{
		public MyTabbedPage()
		{
		}
	}
}
