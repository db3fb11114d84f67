namespace Evdanor.ImageProcessing.Helper;

public static class EnumConverter
{
    /// <summary>
    /// Matches enum members by name, ignoring case. Otherwise it returns defaultEnum.
    /// </summary>
    public static TOut TryConvertEnum<TIn, TOut>(TIn enumIn, TOut defaultEnum)
        where TOut : struct
    {
        if (!Enum.TryParse(enumIn.ToString(), ignoreCase: true, out TOut enumOut))
        {
            enumOut = defaultEnum;
        }

        return enumOut;
    }
}
