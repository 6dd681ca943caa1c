using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Models
{
    /// <summary>
    /// One two-column gallery row. SecondModel stays null when the row holds a single item.
    /// </summary>
    public class GalleryModel
    {
        public FormattedString Header { get; set; }
        public CellModel FirstModel { get; set; }
        public CellModel SecondModel { get; set; }
        public bool HasSecondModel { get; set; }
    }
}
