/*
 * Success body with one nullable tax API client.
 */
using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;

internal class MyTaxApiGetClient : ApiResponseObject
{
    public ApiClient? Client { get; set; }
}
