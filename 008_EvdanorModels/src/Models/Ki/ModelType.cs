namespace Evdanor.Models.Models.Ki
{
    /// <summary>
    /// Enum ModelType
    /// </summary>
    /// <seealso cref="System.IFormattable" />
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IComparable" />
    public enum ModelType
    {
        /// <summary>
        /// Input kind a classification model works on.
        /// </summary>
        Image,
        Text,
        FusionImage,
        FusionText,
        OcrToken = Text,
    }
}
