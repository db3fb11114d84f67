/*
 * A single switch for whether the DATEV DMS demo structure is enabled.
 */
namespace Evdanor.Models.Components;

public class DatevDmsDemoStructureSettings
{
    public bool IsEnabled { get; set; }
}
