using Evdanor.ImageProcessing.Models.Enums;

namespace Evdanor.ImageProcessing.Interfaces
{
    /// <summary>
    /// Defines the <see cref="IImageConverter" />
    /// </summary>
    public interface IImageConverter
    {
        /// <summary>
        /// The ConvertFile
        /// </summary>
        /// <param name="srcFile">The srcFile<see cref="string"/></param>
        /// <param name="targetFile">The targetFile<see cref="string"/></param>
        /// <param name="targetFileExtension">The targetFileExtension<see cref="FileExtension"/></param>
        /// <param name="dpi">The dpi<see cref="int?"/></param>
        /// <param name="width">The width<see cref="int?"/></param>
        /// <param name="height">The height<see cref="int?"/></param>
        /// <param name="keepAspect">The keepAspect<see cref="KeepAspectType?"/></param>
        /// <param name="scalePercent">The scalePercent<see cref="float?"/></param>
        /// <param name="colorMode">The colorMode<see cref="ColorMode?"/></param>
        /// <returns>The <see cref="bool"/></returns>
        bool ConvertFile(string srcFile, string targetFile, FileExtension targetFileExtension,
            int? dpi = null, int? width = null, int? height = null, KeepAspectType? keepAspect = null,
            float? scalePercent = null, ColorMode? colorMode = null);

        /// <summary>
        /// The ConvertMetaFile
        /// </summary>
        /// <param name="metaFile">The metaFile<see cref="string"/></param>
        /// <param name="targetFile">The targetFile<see cref="string"/></param>
        /// <param name="targetFileExtension">The targetFileExtension<see cref="FileExtension"/></param>
        /// <param name="scaleBy">The scaleBy<see cref="float?"/></param>
        /// <returns>The <see cref="bool"/></returns>
        bool ConvertMetaFile(string metaFile, string targetFile, FileExtension targetFileExtension,
            float? scaleBy = null);

        /// <summary>
        /// The ConvertSvg
        /// </summary>
        /// <param name="svgFile">The svgFile<see cref="string"/></param>
        /// <param name="targetFile">The targetFile<see cref="string"/></param>
        /// <param name="targetFileExtension">The targetFileExtension<see cref="FileExtension"/></param>
        /// <returns>The <see cref="bool"/></returns>
        bool ConvertSvg(string svgFile, string targetFile, FileExtension targetFileExtension);
        
        /// <summary>
        /// Unlike ConvertFile, this has no size, dpi or colour options. It only sets JPEG encoding,
        /// defaulting to quality 75, progressive output and the default subsampling mode.
        /// </summary>
        bool ConvertToCompressedJpeg(string srcFile, string trgFile, int jpegQuality = 75, bool progressive = true, JpegSubsamplingMode jpegSubsamplingMode = JpegSubsamplingMode.Default);
        
        /// <summary>
        /// Methode um an Bitmap in ein TIFF zu konvertieren
        /// </summary>
        /// <param name="srcFile"></param>
        /// <param name="trgFile"></param>
        /// <param name="tiffCompression"></param>
        /// <param name="jpegQuality"></param>
        /// <returns></returns>
        bool ConvertToTiff(string srcFile, string trgFile, TiffCompression tiffCompression = TiffCompression.TiffCompressionNONE, int jpegQuality = 75);
    }
}
