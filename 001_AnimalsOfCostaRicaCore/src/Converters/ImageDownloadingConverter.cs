using System;
using System.Globalization;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Passes a carousel photo through, except the "nophoto" mark of an empty slot, which shows
    /// nothing.
    /// </summary>
    public class ImageDownloadingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is FileImageSource file && file.File == "nophoto")
            {
                return null;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
