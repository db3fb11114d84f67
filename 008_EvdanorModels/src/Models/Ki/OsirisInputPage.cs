/*
 * One OCR-read page of a source file, identified by page number. Both constructors run the KiInput
 * base constructor, so each page gets its own Guid.
 */
using System;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
    public class OsirisInputPage : KiInput
    {
        public string SourceFile { get; set; }
        public int PageNumber { get; set; }
        public string OcrContent { get; set; }

        public string ContainsToRegisterType { get; set; }

        public OsirisInputPage()
        {
        }

        public OsirisInputPage(string sourceFile, int pageNumber, string ocrContent, string containsToRegisterType)
        {
            SourceFile = sourceFile;
            PageNumber = pageNumber;
            OcrContent = ocrContent;
            ContainsToRegisterType = containsToRegisterType;
        }

        public override string ToString()
        {
            // The whole OcrContent is embedded, so the length of this string grows with the page
            // text.
            return
                $"OsirisInputPage - {nameof(Guid)}: '{Guid}', {nameof(SourceFile)}: {SourceFile}, {nameof(PageNumber)}: {PageNumber}, {nameof(OcrContent)}: {OcrContent}, {nameof(ContainsToRegisterType)}: {ContainsToRegisterType}";
        }
    }
}
