using Evdanor.ImageProcessing.Models.Enums;

namespace Evdanor.ImageProcessing.Interfaces
{
    public interface IBurstPages
    {
        /// <summary>
        /// The first page and the other pages go to separate folders.
        /// </summary>
        void Burst(string inputFile, string outputFolderFirstPage, string outputFolderOtherPages);

        /// <summary>
        /// Defaults are 300 dpi and colour, as in the single-file method below.
        /// </summary>
        List<string> CreatePagesFromInputFiles(List<string> files, string outputPath, float dpi = 300f,
            ColorMode colorMode = ColorMode.Color);

        /// <summary>
        /// Splittet eine zusammengeführte PDF-Datei in xy einzelne Bilder.
        /// </summary>
        /// <param name="file">PDF Datei</param>
        /// <param name="outputPath">Rückgabepfad</param>
        /// <param name="dpi">Auflösung der PDF-Datei</param>
        /// <param name="colorMode">Farbigkeit der PDF-Datei</param>
        /// <returns></returns>
        List<string> CreatePagesFromInputFile(string file, string outputPath, float dpi = 300f,
            ColorMode colorMode = ColorMode.Color);
    }
}
