using System;
using System.Globalization;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Turns a region code such as "NW" into its map overlay, layer_cr_NW_trans. An empty code
    /// shows no overlay.
    /// </summary>
    public class SpeciesDistributionMapStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var region = value as string;
            return string.IsNullOrWhiteSpace(region) ? null : (ImageSource)$"layer_cr_{region}_trans";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
