using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Navigation page that is always pushed as a modal. Its root page gets a Close button, and
    /// back on the root page closes the modal as well.
    /// </summary>
    public class TabbedModalNavigationPage : NavigationPage
    {
        public TabbedModalNavigationPage(Page root) : base(root)
        {
            root.ToolbarItems.Add(new ToolbarItem("Close", null, Close));
        }

        protected override bool OnBackButtonPressed()
        {
            if (Navigation.NavigationStack.Count > 1)
            {
                return base.OnBackButtonPressed();
            }

            Close();
            return true;
        }

        async void Close()
        {
            await Navigation.PopModalAsync();
        }
    }
}
