using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// ListView with an empty footer, so no blank separator lines are drawn below the last row.
    /// </summary>
    public class NoEmptyLinesListView : ListView
    {
        public NoEmptyLinesListView()
        {
            Footer = new ContentView();
        }
    }
}
