using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Navigation page used as the app's root page. Back on its root page is left to that page,
    /// which returns to the home screen.
    /// </summary>
    public class MyNavigationPage : NavigationPage
    {
        public MyNavigationPage(Page root) : base(root)
        {
        }
    }
}
