/*
 * Decides whether a page is empty by starting from the image-based blank flag and forcing false
 * whenever the OCR text contains a run of three or more word characters.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using System.Text.RegularExpressions;


namespace Evdanor.ImageProcessing.Processing
{
    public class EmptyPageDetection : IEmptyPageDetection
    {
        private readonly ILogger _log;
        public EmptyPageDetection(ILogger logger)
        {
            _log = logger ?? throw new Exception("Logger is null");
        }

        public bool IsEmptyPage(bool isBlank, float blankPageValue, string ocrText)
        {
            bool IsEmptyPage = isBlank;
            // Example: "ab 12" has no such run and keeps isBlank, while "Seite 1" matches and
            // forces false; a null ocrText makes Regex.IsMatch throw ArgumentNullException.
            var regex = @"\w{3,}(?: +\w{3,}){0,}";

            if (Regex.IsMatch(ocrText, regex))
            {
                IsEmptyPage = false;
            }

            return IsEmptyPage;

        }
    }
}
