using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// One option row of a filter page. StyleId is the tick image shown next to the label, so it
    /// follows Mark and UnMark.
    /// </summary>
    public class FilterModel : INotifyPropertyChanged
    {
        const string TICK_IMAGE = "checkmark";

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; }
        public string FilterLabel { get; }
        public FilterOptionsPageType Type { get; }

        /// <summary>
        /// The value given as filterLabel. For a region entry that is its code, e.g. "NW", which
        /// is what species distributions and the map overlays' StyleId hold.
        /// </summary>
        public string Name => FilterLabel;

        bool marked;
        public bool Marked
        {
            get => marked;
            private set
            {
                if (marked == value)
                {
                    return;
                }
                marked = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(StyleId));
            }
        }

        public string StyleId => Marked ? TICK_IMAGE : null;

        public FilterModel(string id, string filterLabel, int numOfSpecies, int type, bool isMarked, string distributionRegionLabel)
        {
            Id = id;
            FilterLabel = filterLabel;
            Type = (FilterOptionsPageType)type;
            marked = isMarked;
        }

        public void Mark()
        {
            Marked = true;
        }

        public void UnMark()
        {
            Marked = false;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
