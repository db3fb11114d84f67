/*
 * Stamps imprinter text onto an image with GdPicture's DrawText, taking position, font name, size,
 * style and ARGB colour from ImprinterSettings. The three-argument overload forwards a
 * default-constructed ImprinterSettings. The style string is parsed into a GdPictureFontStyle,
 * with regular as the fallback.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Models;
using GdPicture14;
using GdPicture14.Imaging;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.ImageProcessing.Processing
{
    public class DigitalImprint : GdPictureInit, IDigitalImprint
    {
        private readonly ILogger _log;
        public DigitalImprint(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        public bool DigitalImprintExec(GdPictureImaging gdPictureImaging, int imageId, string imprinterText)
        {
            _log.DocumentProcessing($"DigitalImprintExec( imprinterText: '{imprinterText}' )", LogLevel.Verbose);
            // The same message is logged here and again by the overload it calls.
            return DigitalImprintExec(gdPictureImaging, imageId, imprinterText, new ImprinterSettings());
        }

        public bool DigitalImprintExec(GdPictureImaging gdPictureImaging, int imageId, string imprinterText, ImprinterSettings imprinterSettings)
        {
            _log.DocumentProcessing($"DigitalImprintExec( imprinterText: '{imprinterText}' )", LogLevel.Verbose);

            GdPictureFontStyle gdPictureFontStyle = GdPictureFontStyle.FontStyleRegular;

            // A null or unrecognised FontStyle leaves FontStyleRegular; this Enum.TryParse
            // overload is case-sensitive and also accepts numeric strings.
            if (Enum.TryParse(imprinterSettings.FontStyle, out GdPictureFontStyle fontStyle)) 
            {
                gdPictureFontStyle = fontStyle;
            }

            // ARGBI builds the colour from alpha, red, green and blue in that order, and the text
            // is placed at DistanceLeft and DistanceTop.
            GdPictureStatus status = gdPictureImaging.DrawText(imageId, imprinterText, imprinterSettings.DistanceLeft, imprinterSettings.DistanceTop, imprinterSettings.FontSize, gdPictureFontStyle, gdPictureImaging.ARGBI(imprinterSettings.AlphaColor, imprinterSettings.RedColor, imprinterSettings.GreenColor, imprinterSettings.BlueColor), imprinterSettings.FontName);
            HandleGdPictureStatus("DigitalImprint - DrawText", status, imageId);

            return status == GdPictureStatus.OK;
        }
    }
}
