using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Adds no members; it exists so the Android CustomSearchBar renderer can style it.
    /// </summary>
    public class MySearchBar : SearchBar
    {
    }
}
