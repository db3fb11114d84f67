/*
 * Known browsers; Edge and MsEdge are separate values, 3 and 2.
 */
namespace Evdanor.Models.Enums.Api
{
    public enum BrowserName
    {
        Unknown = 0,
        Chrome = 1,
        MsEdge = 2,
        Edge = 3,
        Firefox = 4,
        IExplore = 5,
        Opera = 6,
        Brave = 7
    }
}
