/*
 * A time server entry with a URL, an enable flag and a position. Implementing IComparable lets a
 * list of entries be sorted by OrderPosition.
 */
namespace Evdanor.Config.Models
{
    public class TimeServer : System.IComparable<TimeServer>
    {
        public string Url { get; set; }
        public bool IsEnabled { get; set; }
        public int OrderPosition { get; set; }

        public TimeServer()
        {
        }

        public TimeServer(string url, bool isEnabled, int orderPosition)
        {
            Url = url;
            IsEnabled = isEnabled;
            OrderPosition = orderPosition;
        }

        public int CompareTo(TimeServer compare)
        {
            // A null argument returns 1, so null sorts before any entry. For example, positions 2
            // and 5 give a negative result, which places this entry earlier.
            if (compare == null) return 1; else return this.OrderPosition.CompareTo(compare.OrderPosition);
        }
    }
}
