/*
 * Declares an empty model type with only a public parameterless constructor.
 */
using Evdanor.Logging;

namespace Evdanor.ApiClient2.Models
{
    public class ApiUploadFile
    {
        public ApiUploadFile()
        {
        }
    }
}
