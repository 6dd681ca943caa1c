/*
 * Maps a package status string to a colour; only the start of the text is checked, and the check
 * is case-sensitive.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Colours a package status text: "Installed …" green, "Partially Installed …" orange,
    /// anything else grey.
    /// </summary>
    public class PackageInstalledColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-string value becomes empty and so falls through to grey.
            var status = value as string ?? string.Empty;
            if (status.StartsWith("Installed"))
            {
                return Colors.Selection;
            }
            if (status.StartsWith("Partially Installed"))
            {
                return Color.Orange;
            }
            return Colors.TextGrey;
        }

        /// <summary>
        /// Used one way only; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
