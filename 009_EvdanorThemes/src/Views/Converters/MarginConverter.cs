/*
 * Builds a Thickness from a bound number, scaled by a coefficient from the converter parameter and
 * applied to one side.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Evdanor.Themes.Views.Converters;

/// <summary>
/// A return format:
/// Param1: "0.3,Top" (parameter is 0.3 percentage), Target is the named side's Margin
/// Param2: "0.3" (parameter is 0.3 percentage), Target is Top Margin
/// Param3: "null" (parameter is null), Target is Top Margin
/// </summary>
[ValueConversion(typeof(Double), typeof(Double))]
public class MarginConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (parameter == null)
        {
            // The value is used unscaled, so 12 gives a top margin of 12.
            var margin = System.Convert.ToDouble(value);
            return new Thickness(0, margin, 0, 0);
        }

        if (parameter.ToString().Contains(","))
        {
            string[] split = (parameter as string)?.Split(',');
            var top = 0.0;
            var left = 0.0;
            var right = 0.0;
            var bottom = 0.0;
            // Reached when the parameter's text contains a comma but the parameter is not a
            // string; the result is a zero Thickness.
            if (split == null) return new Thickness(left, top, right, bottom);
            // Only a decimal point is allowed and the binding culture is used, so a sign or a
            // separator the culture does not use fails the parse and leaves the coefficient 0.
            double.TryParse(split[0], NumberStyles.AllowDecimalPoint, culture, out var coefficent);
            // Value 200 with "0.3,Left" gives a left margin of 60 and zero elsewhere; an unknown
            // side name leaves all sides zero.
            switch (split[1])
            {
                case "Top":
                    top = System.Convert.ToDouble(value) * coefficent;
                    break;
                case "Left":
                    left = System.Convert.ToDouble(value) * coefficent;
                    break;
                case "Right":
                    right = System.Convert.ToDouble(value) * coefficent;
                    break;
                case "Bottom":
                    bottom = System.Convert.ToDouble(value) * coefficent;
                    break;
            }

            return new Thickness(left, top, right, bottom);
        }

        // Without a comma the whole parameter scales the top side: value 200 with "0.25" gives a
        // top margin of 50.
        double.TryParse(parameter as string, NumberStyles.AllowDecimalPoint, culture, out var margin2);
        var height = System.Convert.ToDouble(value);
        return new Thickness(0, height * margin2, 0, 0);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return null;
    }
}
