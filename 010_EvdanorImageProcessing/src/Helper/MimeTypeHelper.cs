/*
 * Maps an image file extension, with its leading dot and compared case-insensitively, to the JPEG,
 * PNG or GIF MIME type. Any other extension throws NotSupportedException.
 */
namespace Evdanor.ImageProcessing.Helper;

public static class MimeTypeHelper
{
    public static string GetMimeTypeForExtension(string extension)
    {
        switch (extension.ToLower())
        {
            case ".jpg":
            case ".jpeg":
                return "image/jpeg";
            case ".png":
                return "image/png";
            case ".gif":
                return "image/gif";
            default:
                throw new NotSupportedException("File extension " + extension + " is not supported.");
        }
    }
}
