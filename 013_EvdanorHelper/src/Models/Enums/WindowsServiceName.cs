/*
 * Known Windows services; Description holds the service name, StiSvc here.
 */
using System.ComponentModel;

namespace Evdanor.Helper.Models.Enums
{
    public enum WindowsServiceName
    {
        [Description("StiSvc")]
        WindowsBilderfassung
    }
}
