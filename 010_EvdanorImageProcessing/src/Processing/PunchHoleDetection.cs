/*
 * Removes punch holes from a scanned image with GdPicture's RemoveHolePunch, choosing which page
 * margins to search from the image orientation. Both public methods read the width and height and
 * map the scanner page side to a portrait margin set and a landscape margin set. They hand both
 * sets to RemovePunchHolesByOrientation, which calls RemoveHolePunch once with the set that
 * matches the orientation. The optimized variant narrows front and back pages to one margin, while
 * the plain variant searches both opposite margins. The status goes through HandleGdPictureStatus,
 * and the result is true only when it is OK.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using GdPicture14;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.ImageProcessing.Processing
{
    public class PunchHoleDetection : GdPictureInit, IPunchHoleDetection
    {
        /// <summary>
        /// Used only as the result of GetOrientation, to pick between the two margin sets.
        /// </summary>
        private enum Orientation
        {
            Portait = 0,
            Landcape = 1
        }

        private readonly ILogger _log;
        public PunchHoleDetection(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }
        /// <summary>
        /// https://docs.gdpicture.com/GdPicture.NET/14/api/html/MoR_PunchHole.htm
        /// </summary>
        public bool RemovePunchHoles(GdPictureImaging gdPictureImaging, int imageId, TwainPageSide twainPageSide)
        {
            _log.FileProcessing($"RemovePunchHoles( imageId: '{imageId}' twainPageSide: '{twainPageSide}' )", LogLevel.Verbose);
            int width = gdPictureImaging.GetWidth(imageId);
            int height = gdPictureImaging.GetHeight(imageId);

            // Each branch passes Top|Bottom for portrait and Right|Left for landscape, so the page
            // side does not change which margins are searched.
            switch (twainPageSide)
            {
                case TwainPageSide.Front:
                    return RemovePunchHolesByOrientation(gdPictureImaging, imageId, width, height, HolePunchMargins.Top | HolePunchMargins.Bottom, HolePunchMargins.Right | HolePunchMargins.Left);
                case TwainPageSide.Back:
                    return RemovePunchHolesByOrientation(gdPictureImaging, imageId, width, height, HolePunchMargins.Top | HolePunchMargins.Bottom, HolePunchMargins.Right | HolePunchMargins.Left);
                default:
                    return RemovePunchHolesByOrientation(gdPictureImaging, imageId, width, height, HolePunchMargins.Top | HolePunchMargins.Bottom, HolePunchMargins.Right | HolePunchMargins.Left);
            }
        }

        public bool RemovePunchHolesOptimized(GdPictureImaging gdPictureImaging, int imageId, TwainPageSide twainPageSide)
        {
            _log.FileProcessing($"RemovePunchHolesOptimized( imageId: '{imageId}' twainPageSide: '{twainPageSide}' )", LogLevel.Verbose);
            int width = gdPictureImaging.GetWidth(imageId);
            int height = gdPictureImaging.GetHeight(imageId);

            // Front pages search only the top margin when portrait or the right margin when
            // landscape, and back pages only the bottom or left margin; any other side falls back
            // to both opposite margins. Example: a 2480 x 3508 front page is portrait, so only Top
            // is passed.
            switch (twainPageSide)
            {
                case TwainPageSide.Front:
                    return RemovePunchHolesByOrientation(gdPictureImaging, imageId, width, height, marginsPortrait: HolePunchMargins.Top, marginsLandscape: HolePunchMargins.Right);
                case TwainPageSide.Back:
                    return RemovePunchHolesByOrientation(gdPictureImaging, imageId, width, height, marginsPortrait: HolePunchMargins.Bottom, marginsLandscape: HolePunchMargins.Left);
                default:
                    return RemovePunchHolesByOrientation(gdPictureImaging, imageId, width, height, HolePunchMargins.Top | HolePunchMargins.Bottom, HolePunchMargins.Right | HolePunchMargins.Left);
            }
        }

        private bool RemovePunchHolesByOrientation(GdPictureImaging gdPictureImaging, int imageId, int width, int height, HolePunchMargins marginsPortrait, HolePunchMargins marginsLandscape)
        {
            GdPictureStatus status;
            // Starts true and turns false only when the chosen RemoveHolePunch call returns a
            // status other than OK; GetOrientation yields only the two handled values, so exactly
            // one call is made.
            bool retVal = true;

            switch (GetOrientation(height, width))
            {
                case Orientation.Portait:
                    status = gdPictureImaging.RemoveHolePunch(imageId, marginsPortrait);
                    HandleGdPictureStatus("PunchHoleDetection - RemoveHolePunch", status, imageId);
                    if (status != GdPictureStatus.OK) { retVal = false; }
                    break;
                case Orientation.Landcape:
                    status = gdPictureImaging.RemoveHolePunch(imageId, marginsLandscape);
                    HandleGdPictureStatus("PunchHoleDetection - RemoveHolePunch", status, imageId);
                    if (status != GdPictureStatus.OK) { retVal = false; }
                    break;
            }

            return retVal;
        }

        private Orientation GetOrientation(int height, int width)
        {
                // An image is portrait only when it is strictly taller than wide, so a square
                // image such as 1000 x 1000 counts as landscape; note that height is the first
                // argument.
                if (height > width) { return Orientation.Portait; }
                else { return Orientation.Landcape; }
        }
    }
}
