/*
 * A name and value pair; the parameterless constructor leaves both null.
 */
namespace Evdanor.Config.Models
{
    public class HttpHeader
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public HttpHeader()
        {
        }

        public HttpHeader(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
