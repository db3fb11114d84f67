/*
 * Wraps one private Content property that no outside code can reach.
 */
namespace Evdanor.Datev.OnlineAPIs.Interfaces.Public
{
    public class DatevResponseObject
    {
        private string Content { get; set; }
    }
}
