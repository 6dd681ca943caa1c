using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PropertyChanged;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public class ImageZoomViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The photo all caption fields are read from; SetCurrentPhoto replaces it.
        /// </summary>
        Photo currentPhoto;
        /// <summary>
        /// List is built from this list in the same order, so index n means the same photo in both.
        /// </summary>
        List<Photo> photoList;

        public event PropertyChangedEventHandler PropertyChanged;

        bool interfaceVisible = true;
        public bool InterfaceVisible
        {
            get => interfaceVisible;
            set
            {
                if (interfaceVisible == value) return;
                interfaceVisible = value;
            }
        }

        /// <summary>
        /// Starts false and HideOverlay only clears it; nothing in the shown code sets it true.
        /// </summary>
        bool overlayVisible;
        public bool OverlayVisible
        {
            get => overlayVisible;
            set
            {
                if (overlayVisible == value) return;
                overlayVisible = value;
            }
        }

        string speciesName;
        public string SpeciesName
        {
            get => speciesName;
            set
            {
                if (string.Equals(speciesName, value)) return;
                speciesName = value;
            }
        }

        FormattedString gender;
        public FormattedString Gender
        {
            get => gender;
            set
            {
                if (gender == value) return;
                gender = value;
            }
        }

        FormattedString photographer;
        public FormattedString Photographer
        {
            get => photographer;
            set
            {
                if (photographer == value) return;
                photographer = value;
            }
        }

        string cameraModel;
        public string CameraModel
        {
            get => cameraModel;
            set
            {
                if (string.Equals(cameraModel, value)) return;
                cameraModel = value;
            }
        }

        string lens;
        public string Lens
        {
            get => lens;
            set
            {
                if (string.Equals(lens, value)) return;
                lens = value;
            }
        }

        string focalLength;
        public string FocalLength
        {
            get => focalLength;
            set
            {
                if (string.Equals(focalLength, value)) return;
                focalLength = value;
            }
        }

        string shutterSpeed;
        public string ShutterSpeed
        {
            get => shutterSpeed;
            set
            {
                if (string.Equals(shutterSpeed, value)) return;
                shutterSpeed = value;
            }
        }

        string aperture;
        public string Aperture
        {
            get => aperture;
            set
            {
                if (string.Equals(aperture, value)) return;
                aperture = value;
            }
        }

        string iso;
        public string Iso
        {
            get => iso;
            set
            {
                if (string.Equals(iso, value)) return;
                iso = value;
            }
        }

        string flash;
        public string Flash
        {
            get => flash;
            set
            {
                if (string.Equals(flash, value)) return;
                flash = value;
            }
        }

        string notes;
        public string Notes
        {
            get => notes;
            set
            {
                if (string.Equals(notes, value)) return;
                notes = value;
            }
        }

        /// <summary>
        /// True when the current photo has EXIF data; SetOverlayInfo sets it false for a photo
        /// without Exif so the camera lines can be hidden.
        /// </summary>
        bool isNotScannedPhoto = true;
        public bool IsNotScannedPhoto
        {
            get => isNotScannedPhoto;
            set
            {
                if (isNotScannedPhoto == value) return;
                isNotScannedPhoto = value;
            }
        }

        List<string> list;
        public List<string> List
        {
            get => list;
            set
            {
                if (List == value) return;
                list = value;
            }
        }

        /// <summary>
        /// Set once in the constructor; SetCurrentPhoto does not update it, so it keeps the opening
        /// position.
        /// </summary>
        int currentPhotoIndex;
        public int CurrentPhotoIndex
        {
            get => currentPhotoIndex;
            set
            {
                if (currentPhotoIndex == value) return;
                currentPhotoIndex = value;
            }
        }

        /// <summary>
        /// Created on first read; the int parameter is the new index into photoList.
        /// </summary>
        ICommand currentPhotoChangedCommand;
        public ICommand CurrentPhotoChangedCommand => currentPhotoChangedCommand ??
                                                      (currentPhotoChangedCommand =
                                                          new Command<int>(SetCurrentPhoto));

        ICommand hideOverlayCommand;
        public ICommand HideOverlayCommand => hideOverlayCommand ??
                                              (hideOverlayCommand = new Command(HideOverlay));

        /// <summary>
        /// currentPhoto is expected to be in photoList, otherwise IndexOf yields -1. Both fields
        /// must be assigned before SetOverlayInfo, which reads currentPhoto.
        /// </summary>
        public ImageZoomViewModel(List<Photo> photoList, Photo currentPhoto)
        {
            CurrentPhotoIndex = photoList.IndexOf(currentPhoto);

            this.photoList = photoList;
            this.currentPhoto = currentPhoto;

            SetOverlayInfo();

            // The resolution comes from the opening photo's species: if any of its packages has
            // hi-res installed, every photo in the list uses PictureHR, otherwise PictureMR.
            var isHiResInstalled = currentPhoto.Species.PackageList.Any(p => p.IsHiResInstalled);
            List = photoList.Select(photo => isHiResInstalled ? photo.PictureHR : photo.PictureMR).ToList();
        }

        void HideOverlay()
        {
            OverlayVisible = false;
        }

        /// <summary>
        /// index must lie within photoList, or the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        void SetCurrentPhoto(int index)
        {
            currentPhoto = photoList[index];
            SetOverlayInfo();
        }

        void SetOverlayInfo()
        {
            // A Gender of "Unknown" gives an empty caption through the implicit
            // string-to-FormattedString conversion; any other value goes through
            // GetGenderWithSymbol. Gender must not be null, since Equals is called on it.
            Gender = currentPhoto.Gender.Equals("Unknown")
                ? string.Empty
                : FormatSubtextInfo("Gender: ", GetGenderWithSymbol());

            Photographer = FormatSubtextInfo("Photo Copyright: ", currentPhoto.Photographer.Name);
            SpeciesName = currentPhoto.Species.LatinName;
            // Empty or whitespace-only notes are shown as an empty string.
            Notes = !string.IsNullOrWhiteSpace(currentPhoto.EnNotes) ? currentPhoto.EnNotes : string.Empty;

            // Without EXIF the method returns before the camera fields, so they keep the previous
            // photo's text while IsNotScannedPhoto is false.
            if (currentPhoto.Exif == null)
            {
                IsNotScannedPhoto = false;
                return;
            }

            IsNotScannedPhoto = true;
            var exif = currentPhoto.Exif;

            // Each EXIF value gets a fixed label, e.g. an Iso of 200 becomes "ISO: 200".
            CameraModel = $"Camera Model: {exif.CameraModel}";
            Lens = $"Lens: {exif.CameraLens}";
            FocalLength = $"Focal Length: {exif.FocalLength}";
            ShutterSpeed = $"Shutter Speed: {exif.ExposureTime}";
            Aperture = $"Aperture: {exif.Aperture}";
            Iso = $"ISO: {exif.Iso}";
            Flash = $"Flash: {exif.Flash}";
        }

        string GetGenderWithSymbol()
        {
            // Only "Male" gets the male symbol; every other value is shown as female.
            return currentPhoto.Gender.Equals("Male")
                ? "Male ♂"
                : "Female ♀";
        }

        FormattedString FormatSubtextInfo(string title, string text)
        {
            var titleSpan = new Span
            {
                Text = title,
                FontAttributes = FontAttributes.Bold
            };

            var textSpan = new Span
            {
                Text = text,
                FontAttributes = FontAttributes.None
            };

            // CrossPlatform.Run receives two actions, one setting both spans to 12.5 and one to
            // 11.5; which one applies is decided inside that helper.
            CrossPlatform.Run(() =>
            {
                titleSpan.FontSize = 12.5;
                textSpan.FontSize = 12.5;
            }, () =>
            {
                titleSpan.FontSize = 11.5;
                textSpan.FontSize = 11.5;
            });

            return new FormattedString
            {
                Spans = { titleSpan, textSpan }
            };
        }
    }
}
