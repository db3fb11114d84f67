/*
 * Loads an image from a Uri, or from any value whose text forms a URI, into a BitmapImage decoded
 * at reduced width for binding.
 */
using System.Globalization;
using System.Net.Cache;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Evdanor.Themes.Views.Converters;

public class UriToBitmapConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var bmpImg = new BitmapImage();
        try
        {
            bmpImg = ConvertBitmapImage(value);
        }
        catch (Exception)
        {
            try
            {
                // A failure leads to one more identical attempt; if that fails too, UnsetValue
                // makes the binding use its fallback value.
                bmpImg = ConvertBitmapImage(value);
            }
            catch (Exception ex)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }
        }
        return bmpImg;
    }

    private BitmapImage ConvertBitmapImage(object value)
    {
        // A null value yields null, so Convert returns null rather than UnsetValue.
        if (value == null)
            return null;

        BitmapImage bmp = new BitmapImage();
        bmp.BeginInit();
        bmp.UriSource = value as Uri ?? new Uri(value.ToString());
        // Only the width is set, so the height scales to keep the aspect ratio.
        bmp.DecodePixelWidth = 256; // Px, def. //Uri: Use CacheOption=OnLoad
        bmp.UriCachePolicy = new RequestCachePolicy(RequestCacheLevel.Revalidate);
        // OnLoad keeps the decoded image in memory instead of holding the source open,
        // IgnoreImageCache skips any image already cached for the same URI, and Revalidate
        // rechecks the web cache.
        bmp.CacheOption = BitmapCacheOption.OnLoad;
        bmp.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
        bmp.EndInit();
        return bmp;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new Exception("The method or operation is not implemented.");
    }
}
