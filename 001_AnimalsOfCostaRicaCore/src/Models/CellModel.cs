using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using AnimalsOfCostaRica.Core.Helpers;
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Models
{
    /// <summary>
    /// One list row for a Classis, Ordo, Familia or Species record. Only species rows use the
    /// favourite and seen state; the counters are filled only for the three higher levels.
    /// </summary>
    public class CellModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        readonly Type type;
        readonly Action<CellModel> removeFavourite;
        readonly Action<CellModel> removeSeen;
        string[] counterLabels;

        public string ObjectId { get; }
        public string PhotoId { get; }
        public string Latin_Name { get; }
        public string EN_Name { get; }
        public string DE_Name { get; }
        public string FR_Name { get; }
        public string ES_Name { get; }
        public ImageSource Thumbnail { get; }
        public bool IsNotOwned { get; }
        public FormattedString Header { get; set; }

        public string OrdoCounterLabel => CounterLabels[0];
        public string FamiliaCounterLabel => CounterLabels[1];
        public string SpeciesCounterLabel => CounterLabels[2];

        /// <summary>
        /// Read from Realm the first time a list shows a counter, so rows built only for headers
        /// or species lists never query them.
        /// </summary>
        string[] CounterLabels => counterLabels ?? (counterLabels = GetCounterLabels());

        bool isFavourite;
        public bool IsFavourite
        {
            get => isFavourite;
            set
            {
                if (isFavourite == value)
                {
                    return;
                }
                isFavourite = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(FavouriteImage));
            }
        }

        bool hasSeen;
        public bool HasSeen
        {
            get => hasSeen;
            set
            {
                if (hasSeen == value)
                {
                    return;
                }
                hasSeen = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(SeenImage));
            }
        }

        /// <summary>
        /// Drawable names: a filled green icon when set, a white outline otherwise.
        /// </summary>
        public string FavouriteImage => IsFavourite ? "ic_star_green" : "ic_star_border_white";
        public string SeenImage => HasSeen ? "ic_remove_red_eye_green" : "ic_remove_red_eye_white_border";

        ICommand _toggleFavouriteCommand;
        public ICommand ToggleFavouriteCommand => _toggleFavouriteCommand ?? (_toggleFavouriteCommand = new Command(() => this.ToggleFavourite(removeFavourite)));

        ICommand _toggleSeenCommand;
        public ICommand ToggleSeenCommand => _toggleSeenCommand ?? (_toggleSeenCommand = new Command(() => this.ToggleSeen(removeSeen)));

        public CellModel(Type type, string objectId, string latinName, string enName, string deName, string frName, string esName, string photoId,
            ImageSource thumbnail, bool isOwned, bool isFavourite, bool hasSeen, Action<CellModel> removeFavourite, Action<CellModel> removeSeen)
        {
            this.type = type;
            ObjectId = objectId;
            Latin_Name = latinName;
            EN_Name = enName;
            DE_Name = deName;
            FR_Name = frName;
            ES_Name = esName;
            PhotoId = photoId;
            Thumbnail = thumbnail;
            IsNotOwned = !isOwned;
            this.isFavourite = isFavourite;
            this.hasSeen = hasSeen;
            this.removeFavourite = removeFavourite;
            this.removeSeen = removeSeen;
        }

        /// <summary>
        /// Uses the counter stored on each level and sums them for the levels below, e.g. a class
        /// shows its orders, the families of those orders and all their species. Species rows
        /// have no counters.
        /// </summary>
        string[] GetCounterLabels()
        {
            var labels = new string[3];
            if (type == typeof(Species))
            {
                return labels;
            }

            using (Realm realm = Realm.GetInstance(Constants.RealmConfig))
            {
                if (type == typeof(Classis))
                {
                    var classis = realm.Find<Classis>(ObjectId);
                    labels[0] = $"{classis.OrdoCounter} O";
                    labels[1] = $"{classis.OrdoList.Sum(o => o.FamiliaCounter)} F";
                    labels[2] = $"{classis.OrdoList.SelectMany(o => o.FamiliaList).Sum(f => f.SpeciesCounter)} S";
                }
                else if (type == typeof(Ordo))
                {
                    var ordo = realm.Find<Ordo>(ObjectId);
                    labels[1] = $"{ordo.FamiliaCounter} F";
                    labels[2] = $"{ordo.FamiliaList.Sum(f => f.SpeciesCounter)} S";
                }
                else if (type == typeof(Familia))
                {
                    labels[2] = $"{realm.Find<Familia>(ObjectId).SpeciesCounter} S";
                }
            }

            return labels;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
