using System.Collections.Generic;

namespace Evdanor.Helper.Interfaces
{
    public interface IJsonHelper
    {
        /// <summary>
        /// Tries the URLs in order until one answers.
        /// </summary>
        bool TryDownloadJson(IEnumerable<string> urls, out string jsonContent);
        T TryParseJson<T>(string jsonData) where T : new();
    }
}
