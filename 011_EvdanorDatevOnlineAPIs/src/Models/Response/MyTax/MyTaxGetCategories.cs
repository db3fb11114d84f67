/*
 * Success body holding the nullable category tree.
 */
using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;

internal class MyTaxGetCategories : ApiResponseObject
{
    public ApiCategories? Categories { get; set; }
}
