/*
 * Error response shapes for the accounting documents API, one class per HTTP status. Most carry a
 * list of ApiErrorResponse entries that the constructor starts empty. The 401 class has no fields,
 * ApiResponseError holds a single optional entry, and ApiResponse403v2 keeps only a request id.
 */
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evdanor.Datev.OnlineAPIs.Models.Response.MasterDataMasterClients;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments;

internal class ApiResponseError : ApiResponseObject
{
    public ApiErrorResponse? Error { get; set; }
}

internal class ApiResponseErrorList : ApiResponseObject
{
    /// <summary>
    /// Without a JsonProperty attribute, Newtonsoft.Json matches this property to an errors key
    /// case-insensitively; the same holds for the other Errors lists below.
    /// </summary>
    public List<ApiErrorResponse> Errors { get; set; }

    public ApiResponseErrorList()
    {
        Errors = new List<ApiErrorResponse>();
    }
}

internal class ApiResponse400 : ApiResponseObject
{
    public List<ApiErrorResponse> Errors { get; set; }

    public ApiResponse400()
    {
        Errors = new List<ApiErrorResponse>();
    }
}

internal class ApiResponse401 : ApiResponseObject
{
}

internal class ApiResponse403 : ApiResponseObject
{
    public List<ApiErrorResponse> Errors { get; set; }

    public ApiResponse403()
    {
        Errors = new List<ApiErrorResponse>();
    }
}

/// <summary>
/// A second 403 shape, for bodies that hold only request_id instead of an errors list.
/// </summary>
internal class ApiResponse403v2 : ApiResponseObject
{
    [JsonProperty("request_id")]
    public string RequestId { get; set; }
}

internal class ApiResponse404 : ApiResponseObject
{
    public List<ApiErrorResponse> Errors { get; set; }

    public ApiResponse404()
    {
        Errors = new List<ApiErrorResponse>();
    }
}

internal class ApiResponse409 : ApiResponseObject
{
    public List<ApiErrorResponse> Errors { get; set; }

    public ApiResponse409()
    {
        Errors = new List<ApiErrorResponse>();
    }
}

internal class ApiResponse503 : ApiResponseObject
{
    public List<ApiErrorResponse> Errors { get; set; }

    public ApiResponse503()
    {
        Errors = new List<ApiErrorResponse>();
    }
}



/// <summary>
/// Snake_case JSON keys map onto these four text fields; every list-based class in this file holds
/// entries of this type.
/// </summary>
internal class ApiErrorResponse
{
    [JsonProperty("error")]
    public string Error { get; set; }

    [JsonProperty("request_id")]
    public string RequestId { get; set; }

    [JsonProperty("error_description")]
    public string ErrorDescription { get; set; }

    [JsonProperty("error_uri")]
    public string ErrorUri { get; set; }
}
