using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Evdanor.IndexCreator.Views.Converters
{
    /// <summary>
    /// Hands a structure item's Childs list to the view as a fresh copy, re-evaluated whenever the item
    /// raises HasChilds, so children added after loading (tax years, categories) appear.
    /// </summary>
    public class ChildListConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return (values[0] as IEnumerable)?.Cast<object>().ToList();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
