/*
 * Public error detail record. ToString joins all six fields into one line, for example
 * "ErrorDetails:: Type: x; Title: y; Status: 404; ...", and writes null strings as empty text.
 */
namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;
public class ErrorDetails
{
    public string? Type { get; set; }
    public string? Title { get; set; }
    public int Status { get; set; }
    public string? Detail { get; set; }
    public string? Instance { get; set; }
    public string? RequestId { get; set; }

    public override string ToString()
    {
        return $"ErrorDetails:: Type: {Type}; Title: {Title}; Status: {Status}; Detail: {Detail}; Instance: {Instance}; RequestId: {RequestId};";
    }
}
