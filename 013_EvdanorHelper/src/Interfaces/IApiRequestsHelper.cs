/*
 * Contract for logging RestSharp requests and responses and for mapping a RestResponse to an
 * IApiResponse. One HandleResponse overload takes type parameters named after status codes plus an
 * OK delegate, and the other takes an optional list of per-status delegates.
 */
using System.Collections.Generic;
using RestSharp;
using Evdanor.Helper.Models;

namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Logs RestSharp requests and responses and maps responses to IApiResponse results.
    /// </summary>
    public interface IApiRequestsHelper
    {
        void LogRequest(RestRequest request, string requestUri, bool logHeadersAndParams = true);
        void LogResponse(RestResponse response, bool logHeadersAndParams = true);
        void LogResponseResult(RestResponse response);
        IApiResponse HandleResponse<T400, T401, T403, T404, T500>(RestResponse response, OkResponseDelegate okResponse);
        IApiResponse HandleResponse(RestResponse response, IEnumerable<ResponseDelegateForStatus> responseDelegates = null);
    }
}
