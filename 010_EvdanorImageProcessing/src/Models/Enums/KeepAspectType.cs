/*
 * Sets how aspect ratio is handled, and only Auto carries a Description attribute.
 */
using System.ComponentModel;

namespace Evdanor.ImageProcessing.Models.Enums;

public enum KeepAspectType
{
    None,
    [Description("automatic detection")]
    Auto,
    KeepWidth,
    KeepHeight
}
