using System;
using System.Globalization;
using AnimalsOfCostaRica.Core.Models;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Shows the lock over a gallery row's second image only when there is a second item and it
    /// is not owned.
    /// </summary>
    public class ThumbGroupingSecondItemLockVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is CellModel model && model.IsNotOwned;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
