/*
 * Application name and secret passed as optional credentials.
 */
namespace Evdanor.ApiClient.Models;

public class AuthData
{
    public string Application { get; set; }
    public string Secret { get; set; }
}
