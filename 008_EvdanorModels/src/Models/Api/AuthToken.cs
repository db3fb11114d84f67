/*
 * Holds the four string values of a sign-in callback. Every string starts empty rather than null,
 * so ToString and callers can use them without null checks.
 */
namespace Evdanor.Models.Models.Api
{
    public class AuthToken
    {
        public string Code { get; set; } = string.Empty;

        public string IdToken { get; set; } = string.Empty;

        public string State { get; set; } = string.Empty;

        public string SessionState { get; set; } = string.Empty;


        public override string ToString()
        {
            return $"AuthToken - Code: '{Code}', IdToken: '{IdToken}', State: '{State}', SessionState: '{SessionState}'";
        }
    }
}
