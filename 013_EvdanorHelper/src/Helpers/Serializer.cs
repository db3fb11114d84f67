using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Evdanor.Helper.Helpers
{
    public class Serializer
    {
        /// <summary>
        /// Converts XML string to object of type T
        /// </summary>
        /// <param name="input">XML string</param>
        /// <typeparam name="T">Type of object that XML is being serialized into</typeparam>
        /// <returns>Instance of type T</returns>
        /// <example>var foo = new Serializer().Deserialize<Foo>(xml);</example>
        public T Deserialize<T>(string input) where T : class
        {
            // The single-type constructor reuses the generated serializer assembly for T.
            XmlSerializer ser = new XmlSerializer(typeof(T));

            using (StringReader sr = new StringReader(input))
            {
                return (T)ser.Deserialize(sr);
            }
        }

        /// <summary>
        /// Converts an object to its XML string representation
        /// </summary>
        /// <param name="objectToSerialize">Instance of object</param>
        /// <typeparam name="T">Type of object being serialized to XML</typeparam>
        /// <returns>XML string</returns>
        /// <example>var xml = new Seriealizer().Serialize(new Foo());</example>
        public string Serialize<T>(T objectToSerialize)
        {
            // Uses the runtime type rather than T, so a derived instance is written as its own
            // type. A null object throws a NullReferenceException here.
            XmlSerializer ser = new XmlSerializer(objectToSerialize.GetType());

            // The writer reports UTF-8, so the XML declaration says utf-8 instead of the utf-16 a
            // plain StringWriter reports.
            using (var sw = new StringWriterWithEncoding(Encoding.UTF8))
            {
                ser.Serialize(sw, objectToSerialize);

                return sw.ToString();
            }
        }
    }

    /// <summary>
    /// StringWriter whose Encoding property reports the given encoding. The text itself remains a
    /// .NET string.
    /// </summary>
    public sealed class StringWriterWithEncoding : StringWriter
    {
        private readonly Encoding _encoding;

        public StringWriterWithEncoding()
        {
        }

        public StringWriterWithEncoding(Encoding encoding)
        {
            _encoding = encoding;
        }

        public override Encoding Encoding
        {
            get { return _encoding; }
        }
    }
}
