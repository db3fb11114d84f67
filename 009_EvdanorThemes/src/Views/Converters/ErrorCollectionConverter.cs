/*
 * Turns a validation error collection into a borderless, transparent ListBox that shows each
 * error's message text.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Evdanor.Themes.Views.Converters
{
    public class ErrorCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            ObservableCollection<string> errorsList = new ObservableCollection<string>();
            // The value must be a ReadOnlyObservableCollection<ValidationError>, such as
            // Validation.Errors, or the cast throws; messages are copied, so the list does not
            // follow later changes to the collection.
            foreach (var error in (ReadOnlyObservableCollection<ValidationError>)value)
                errorsList.Add(error.ErrorContent.ToString());

            // Each conversion creates a new ListBox.
            ListBox errors = new ListBox();
            errors.ItemsSource = errorsList;
            errors.BorderThickness = new Thickness(0);
            errors.Background = Brushes.Transparent;
            return errors;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
