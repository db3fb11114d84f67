namespace Evdanor.Models.Models.Ki
{
    /// <summary>
    /// Enum PredictType
    /// </summary>
    /// <seealso cref="System.IFormattable" />
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IComparable" />
    public enum PredictType
    {
        /// <summary>
        /// Prediction method; Unknown is the zero value.
        /// </summary>
        Unknown,
        Image,
        Text,
        ImageText,
        Fusion
    }
}
