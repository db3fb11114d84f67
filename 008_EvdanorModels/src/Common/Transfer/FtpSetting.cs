#nullable disable

using Evdanor.Models.Enums;

namespace Evdanor.Models.Common.Transfer
{
    public class FtpSetting : TargetPath
    {
        public string Username { get; set; }

        public string Password { get; set; }

        private string _path { get; set; }

        public string Path {
            get
            {
                return _path;
            }
            set
            {
                _path = SetPath(value);
            }
        }

        private string SetPath(string value)
        {
            char[] cTrim = {'*', ' '};
            // Trim removes only leading and trailing '*' and ' ', so a star inside the path stays.
            value = value.Trim(cTrim);

            if (!value.Contains("://"))
            {
                return "ftp://" + value;
            }
            return value;
        }

        public bool UsePassiveMode { get; set; }

        public FtpWcfSecure FtpSecure { get; set; }
    }
}
