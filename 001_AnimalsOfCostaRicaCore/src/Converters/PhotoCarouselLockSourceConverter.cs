using System;
using System.Globalization;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// A species that is not owned gets the lock image over its photo; an owned one gets none.
    /// </summary>
    public class PhotoCarouselLockSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool notOwned && notOwned ? (ImageSource)"lock_image.png" : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
