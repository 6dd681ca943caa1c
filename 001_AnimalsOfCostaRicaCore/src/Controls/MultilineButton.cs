using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Adds no members; a platform renderer lets its text wrap over several lines.
    /// </summary>
    public class MultilineButton : Button
    {
    }
}
