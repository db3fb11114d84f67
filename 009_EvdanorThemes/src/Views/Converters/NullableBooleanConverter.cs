/*
 * Replaces a null value with false in both binding directions and passes any other value through
 * unchanged.
 */
using System.Globalization;
using System.Windows.Data;

namespace Evdanor.Themes.Views.Converters
{
    public class NullableBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return NullableBooleanToFalse(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return NullableBooleanToFalse(value);
        }

        private object NullableBooleanToFalse(object value)
        {
            if (value == null)
            {
                return false;
            }

            // Non-null values are returned as they are, not converted to bool.
            return value;
        }
    }

}
