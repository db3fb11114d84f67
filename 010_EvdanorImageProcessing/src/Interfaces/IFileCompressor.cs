/*
 * Contract for two PDF compression passes from an input file to an output file. Each pass is
 * configured by its own settable configuration object, and errors are exposed through a
 * GdPictureError event.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Models;

namespace Evdanor.ImageProcessing.Interfaces;

public interface IFileCompressor
{
    PdfReducerConfiguration PdfReducerConfiguration { get; set; }
    PdfHyperCompressionConfiguration PdfHyperCompressionConfiguration { get; set; }
    bool PdfProcessReduce(string inputFile, string outputFile);
    bool PdfProcessHyperCompressionMrc(string inputFile, string outputFile);

    event EventHandler<GdPictureError> GdPictureError;
}
