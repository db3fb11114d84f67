using Evdanor.Datev.OnlineAPIs.Models.Public.Response;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using IDatevApiResponse = Evdanor.Datev.OnlineAPIs.Interfaces.Public.IDatevApiResponse;

namespace Evdanor.Datev.OnlineAPIs.Components.Extensions;

/// <summary>
/// Turns the result of a request into the response handed to callers and to the ResponseReceived events.
/// </summary>
internal static class ApiResponseExtensions
{
    /// <summary>
    /// Copies the HTTP outcome; the model read for the status is not carried over.
    /// </summary>
    public static IDatevApiResponse ConvertToPublicResponse(this Interfaces.Internal.IDatevApiResponse apiResponse)
    {
        return new DatevApiResponse
        {
            Content = apiResponse.Content,
            ErrorMessage = apiResponse.ErrorMessage,
            IsSuccessful = apiResponse.IsSuccessful,
            Message = apiResponse.Message,
            RequestUri = apiResponse.RequestUri,
            Status = apiResponse.Status,
            StatusCode = (int)apiResponse.StatusCode
        };
    }

    /// <summary>
    /// Copies the HTTP outcome and the model read for the status.
    /// </summary>
    public static IApiResponse ConvertToPublicResponse(this IApiResponse apiResponse)
    {
        return new ApiResponse
        {
            Content = apiResponse.Content,
            ErrorMessage = apiResponse.ErrorMessage,
            IsSuccessful = apiResponse.IsSuccessful,
            Message = apiResponse.Message,
            RequestUri = apiResponse.RequestUri,
            Status = apiResponse.Status,
            StatusCode = apiResponse.StatusCode,
            ResponseForStatus = apiResponse.ResponseForStatus
        };
    }
}
