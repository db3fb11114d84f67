using Evdanor.Config.Models;
using System.Globalization;
using System.Windows.Data;

namespace Evdanor.Themes.Views.Converters
{
    public class LoginModeConverter : IValueConverter
    {
        /// <summary>
        /// Returns false when the bound value is not a LoginMode. Otherwise true when the value
        /// equals the mode named by the parameter; a parameter that fails to parse counts as User.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            LoginMode loginMode = LoginMode.Unknown;

            if (value is not LoginMode)
                return false;

            Enum.TryParse((string)parameter, out loginMode);
            if ((LoginMode)value == loginMode) return true;
            return false;
        }

        /// <summary>
        /// A checked box returns the mode named by the parameter. Unchecked or non-bool input
        /// returns Binding.DoNothing, so unchecking never writes back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            LoginMode loginMode = LoginMode.Unknown;
            Enum.TryParse((string)parameter, out loginMode);
            if (value is bool)
            {
                var isChecked = (bool)value;
                if (isChecked) return loginMode;
            }

            return Binding.DoNothing; ;
        }
    }
}
