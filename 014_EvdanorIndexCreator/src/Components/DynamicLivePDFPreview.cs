using GdPicture14;
using System.IO;
using System.Windows.Media.Imaging;

namespace Evdanor.IndexCreator.Components;

    public static class DynamicLivePDFPreview
    {
        /// <summary>
        /// Renders only page 0 at 96 dpi; on a render failure an empty, unfrozen BitmapImage is
        /// returned instead of throwing.
        /// </summary>
        public static BitmapImage CreatePdfPreview(string pdfFile)
        {
            // creating new bitmap source
            BitmapImage bitmapSource = new BitmapImage();

            //creating GdPicturePDF object
            var pdf = new GdPicturePDF();

            //loading PDF from file
            pdf.LoadFromFile(pdfFile, false);

            // select the first page -> ImageView is not a scroll view -> so only the actual visible page will be displayed -> don't use "selectPage(i)"!
            pdf.SelectPage(0);

            // imaging for the bitmap rendering
            GdPictureImaging gdPictureImaging = new GdPictureImaging();

            // rendering the selected page into dyn. memory
            int imageID = pdf.RenderPageToGdPictureImage(96, true, 0);

            // checking status
            if (pdf.GetStat() == GdPictureStatus.OK)
            {
                using (Stream ms = new MemoryStream())
                {
                    gdPictureImaging.SaveAsStream(imageID, ms, DocumentFormat.DocumentFormatPNG, 6);
                    ms.Seek(0, System.IO.SeekOrigin.Begin);

                    bitmapSource.BeginInit();
                    bitmapSource.StreamSource = ms;
                    // OnLoad decodes the PNG during EndInit, which is required because the stream
                    // is disposed right after this block.
                    bitmapSource.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapSource.EndInit();
                }
                // Freezing lets the bitmap be handed to the UI thread from whichever thread
                // rendered it.
                bitmapSource.Freeze();
            }
            // The rendered image is released even when the status check fails; imageID may then be
            // invalid.
            gdPictureImaging.ReleaseGdPictureImage(imageID);
            gdPictureImaging.Dispose();

            // closing the GdPicturePDF object
            pdf.Dispose();

            return bitmapSource;
        }
    }
