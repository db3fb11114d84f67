/*
 * Turns enum values into display text: ToDescription hands the value to a reflection lookup that
 * returns the member's Description attribute text or, failing that, the member name.
 */
using System.ComponentModel;

namespace Evdanor.ApiAuthentication.Helper;

public static class Enumerations
{
    private static string GetEnumDescription(Enum value)
    {
        var fi = value.GetType().GetField(value.ToString());

        var attributes = (DescriptionAttribute[]) fi.GetCustomAttributes(
            typeof(DescriptionAttribute),
            false);

        // Only the first DescriptionAttribute counts, so a member Foo with no attribute yields
        // "Foo".
        return attributes != null && attributes.Any()
            ? attributes.First().Description
            : value.ToString();
    }

    public static string ToDescription<TEnum>(this TEnum enumValue)
        where TEnum : struct
    {
        return GetEnumDescription(enumValue as Enum);
    }
}
