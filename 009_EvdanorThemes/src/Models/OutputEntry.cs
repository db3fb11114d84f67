/*
 * Pairs an output text with the output type it targets.
 */
using Evdanor.Models.Common.User;

namespace Evdanor.Themes.Models;

public class OutputEntry
{
    #region Properties
    public string EntryText { get; set; }
    public TargetOutputType OutputType { get; set; }
    #endregion
}
