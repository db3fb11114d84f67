namespace Evdanor.Models.Models.Ki
{
    /// <summary>
    /// Enum OsirisService
    /// </summary>
    /// <seealso cref="System.IFormattable" />
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IComparable" />
    public enum OsirisService
    {
        /// <summary>
        /// Components of the classification environment; Unknown is the default.
        /// </summary>
        Unknown,
        Env,
        FastText,
        PredictService,
        VcRedist
    }
}
