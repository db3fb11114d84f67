namespace Evdanor.Datev.DesktopAPIs.Client
{
    /// <summary>
    /// A file to send as a multipart form parameter: its name, content type and content.
    /// </summary>
    public class FileParameter
    {
        public string Name { get; set; } = "no_name_provided";

        public string ContentType { get; set; }

        public Stream Content { get; set; }

        public FileParameter(Stream content)
        {
            Content = content;
        }

        public FileParameter(string filename, Stream content) : this(content)
        {
            Name = filename;
        }

        public FileParameter(string filename, string contentType, Stream content) : this(filename, content)
        {
            ContentType = contentType;
        }
    }
}
