/*
 * Extension method that maps one enum to another by member name, ignoring case, and falls back to
 * defaultEnum when the name has no match.
 */
namespace Evdanor.Helper.Converters;

public static class EnumConverter
{
    public static TOut TryConvertEnum<TIn, TOut>(this TIn enumIn, TOut defaultEnum = default)
        where TOut : struct
    {
        if (!Enum.TryParse(enumIn.ToString(), ignoreCase: true, out TOut enumOut))
        {
            enumOut = defaultEnum;
        }

        return enumOut;
    }
}
