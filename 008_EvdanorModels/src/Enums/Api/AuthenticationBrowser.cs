/*
 * Browser used for sign-in; SystemDefault is written to XML as SystemDefaultBrowser.
 */
using System.Xml.Serialization;

namespace Evdanor.Models.Enums.Api
{
    public enum AuthenticationBrowser
    {
        [XmlEnum("SystemDefaultBrowser")]
        SystemDefault = 0,
        WebView2 = 1,
        CustomBrowser = 2
    }
}
