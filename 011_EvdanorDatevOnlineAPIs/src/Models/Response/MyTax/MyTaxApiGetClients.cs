/*
 * Success body wrapping the nullable clients container.
 */
using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;

internal class MyTaxApiGetClients : ApiResponseObject
{
    public ApiClients? Clients { get; set; }
}
