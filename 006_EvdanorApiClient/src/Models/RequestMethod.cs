namespace Evdanor.ApiClient.Models;

// ReSharper disable once InconsistentNaming
public enum RequestMethod
{
    /// <summary>
    /// The HTTP method that Request.Response uses for a call.
    /// </summary>
    GET,
    
    POST,
    
    PUT
}
