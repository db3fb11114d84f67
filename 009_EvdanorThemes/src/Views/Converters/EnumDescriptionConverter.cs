/*
 * Converts enum values, singly or as a collection, into value-to-description pairs for display,
 * and turns a selected pair back into its enum value. Text comes from a DescriptionAttribute on
 * the member, falling back to the member name, and GetEnumValueFromDescription does the reverse
 * lookup by description text.
 */
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;

namespace Evdanor.Themes.Views.Converters
{
    public class EnumDescriptionConverter : IValueConverter
    {
        #region Private Methods

        /// <summary>
        /// Returns the description when the field's first attribute is a DescriptionAttribute;
        /// otherwise the field's name.
        /// </summary>
        private string GetEnumDescription(Enum enumObj)
        {
            // The field is found by the value's name, so the value must be a single named member
            // of its enum.
            var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            object[] attribArray = fieldInfo.GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            var attrib = attribArray[0] as DescriptionAttribute;
            return attrib?.Description ?? enumObj.ToString();
        }




        #endregion

        #region Public Methods

        public static T GetEnumValueFromDescription<T>(string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new ArgumentException();
            FieldInfo[] fields = type.GetFields();
            // Pairs each public field with each of its DescriptionAttributes and keeps the one
            // whose text equals the given description; two matching members make SingleOrDefault
            // throw, and no match returns default(T), the enum's zero value.
            var field = fields
                            .SelectMany(f => f.GetCustomAttributes(
                                typeof(DescriptionAttribute), false), (
                                    f, a) => new { Field = f, Att = a }).
                            SingleOrDefault(a => ((DescriptionAttribute)a.Att)
                                .Description == description);
            return field == null ? default(T) : (T)field.Field.GetRawConstantValue();
        }
        #endregion

        #region IValueConverter members

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is IEnumerable valCollection)
            {
                // Keys are the enum values themselves, so a value listed twice makes Add throw;
                // ToArray then gives KeyValuePair<object, string> items, the shape ConvertBack
                // accepts.
                var localizedValues = new Dictionary<object, string>();
                foreach (var val in valCollection)
                {
                    string desc = GetEnumDescription((Enum)val);
                    localizedValues.Add(val, desc);
                }

                return localizedValues.ToArray();
            }
            else
            {
                // A single value yields a one-entry dictionary rather than an array.
                var localized = new Dictionary<object, string>();
                string desc = GetEnumDescription((Enum)value);
                localized.Add(value, desc);
                return localized;
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Gives back the enum value held as the pair's key; any other input gives an empty
            // string.
            if (value is KeyValuePair<object, string> kvp)
            {
                return kvp.Key;
            }

            return string.Empty;
        }

        #endregion
    }
}
