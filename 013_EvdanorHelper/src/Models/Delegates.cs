/*
 * Callbacks that receive response content and, through the ref parameter, may replace the caller's
 * API response.
 */
using Evdanor.Helper.Interfaces;

namespace Evdanor.Helper.Models
{
    public delegate void OkResponseDelegate(string content, ref IApiResponse datevApiResponse);
    public delegate void ResponseDelegate(string content, ref IApiResponse apiResponse);
}
