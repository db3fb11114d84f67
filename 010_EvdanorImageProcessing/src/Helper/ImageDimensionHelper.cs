/*
 * Computes target pixel sizes for resizing. CalcDimension either scales both sides by percentages
 * or, for absolute sizes, derives the free side from the source aspect ratio according to the
 * keep-aspect mode. CalcFitDimension scales a source to the largest size that fits a bounding box
 * while keeping its ratio. Both return their results through out parameters and hold no state.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;

namespace Evdanor.ImageProcessing.Helper
{
    public class ImageDimensionHelper : IImageDimensionHelper
    {
        public void CalcDimension(KeepAspectType keepAspectType, UnitType unitType, int origWidth, int origHeight,
            int desiredWidth, int desiredHeight, out int newWidth, out int newHeight)
        {
            // Percent math stays in int and truncates: a width of 333 at 50 percent gives 16650 /
            // 100 = 166.
            if (unitType == UnitType.Percent)
            {
                newWidth  = origWidth * desiredWidth / 100;
                newHeight = origHeight * desiredHeight / 100;
                return;
            }

            var width =  Convert.ToDouble(origWidth);
            var height = Convert.ToDouble(origHeight);
            var targetWidth = Convert.ToDouble(desiredWidth);
            var targetHeight = Convert.ToDouble(desiredHeight);

            newWidth = desiredWidth;
            newHeight = desiredHeight;
            // Auto picks KeepWidth only for landscape sources; square and portrait sources use
            // KeepHeight. So 2000x1000 keeps width, and 1000x1000 keeps height.
            if (keepAspectType == KeepAspectType.Auto)
            {
                keepAspectType = origWidth > origHeight
                    ? KeepAspectType.KeepWidth
                    : KeepAspectType.KeepHeight;
            }

            switch (keepAspectType)
            {
                // Only desiredWidth counts here. Source 2000x1000 with desired width 800 gives
                // height 800 * 0.5 = 400, whatever desiredHeight was. A zero source width makes
                // the factor infinite or NaN, and Convert.ToInt32 then throws OverflowException.
                case KeepAspectType.KeepWidth:
                {
                    var faktor  = height / width;
                    var hNeu    = targetWidth * faktor;
                    newHeight = Convert.ToInt32(hNeu);
                    newWidth  = desiredWidth;
                    break;
                }
                case KeepAspectType.KeepHeight:
                {
                    var faktor  = width / height;
                    var bNeu    = targetHeight * faktor;
                    newHeight = desiredHeight;
                    newWidth  = Convert.ToInt32(bNeu);
                    break;
                }
                
                case KeepAspectType.None:
                    newWidth  = desiredWidth;
                    newHeight = desiredHeight;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(keepAspectType), keepAspectType, null);
            }
        }

        /// <summary>
        /// Fits the height first and falls back to the width if the result is too wide. Sources
        /// smaller than the box are scaled up. Example: 4000x3000 into 800x800 gives width 1067 at
        /// height 800; that exceeds 800, so the width factor 0.2 yields 800x600.
        /// </summary>
        public void CalcFitDimension(int srcWidth, int srcHeight, int maxWidth,
                int maxHeight, out int newWidth, out int newHeight)
        {
            newWidth = srcWidth;
            newHeight = srcHeight;

            var zielBreite = Convert.ToDouble(maxWidth);
            var zielhoehe = Convert.ToDouble(maxHeight);
            var freitext_breite = Convert.ToDouble(srcWidth);
            var freitext_hoehe = Convert.ToDouble(srcHeight);

            // faktor erst mal auf hoehe berechnen
            var faktor = zielhoehe / freitext_hoehe;

            // hier kommt die breite überaus anliegende seite raus
            var breite_neu = freitext_breite * faktor;

            // neue breite zurückschreiben
            newWidth = Convert.ToInt32(breite_neu);

            // und gleich die höhe
            newHeight = maxHeight;

            // wenn nun rausgekommene breite / maximale breite überschreiten
            if (newWidth > maxWidth)
            {
                // neuen faktor auf breite berechnen
                faktor = zielBreite / freitext_breite;

                // neue werte auf gültige kantenlänge setzen
                newWidth = maxWidth;

                var hoehe_neu = freitext_hoehe * faktor;
                newHeight = Convert.ToInt32(hoehe_neu);

                // beide seiten passen jetzt rein
            }
        }
    }
}
