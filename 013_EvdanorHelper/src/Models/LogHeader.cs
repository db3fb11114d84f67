/*
 * Holds a single name and value pair for a log header; both parts are nullable.
 */
namespace Evdanor.Helper.Models;

public class LogHeader
{
    public string? Name { get; set; }
    public string? Value { get; set; }
}
