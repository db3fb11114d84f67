/*
 * Removes black borders from an image held by the caller's GdPictureImaging through
 * CropBlackBorders, passes the status to HandleGdPictureStatus and returns true only when it is
 * OK.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using GdPicture14;


namespace Evdanor.ImageProcessing.Processing
{
    public class CropBorders : GdPictureInit, ICropBorders
    {
        private readonly ILogger _log;
        public CropBorders(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// Confidence defaults to 90 when the caller omits it, and the caller keeps ownership of
        /// imageId.
        /// </summary>
        public bool CropBorder(GdPictureImaging gdPictureImaging, int imageId, float confidence = 90)
        {
            //https://web.gdpicture.net/doc970/gdpicture.net-14/html%2fM_GdPicture_GdPictureImaging_CropBlackBorders.htm
            GdPictureStatus status = gdPictureImaging.CropBlackBorders(imageId, confidence);
            HandleGdPictureStatus("CropBorder - CropBlackBorders", status, imageId);
            return status == GdPictureStatus.OK;
        }
    }
}
