/*
 * Carries raw response content; the internal subclass adds no members of its own.
 */
namespace Evdanor.Helper.Models
{
    public class ApiResponseObject
    {
        public string Content { get; set; }
    }

    internal class ErrorResponse : ApiResponseObject
    {
        
    }
}
