/*
 * Declares three ways to make a thumbnail: one writes a file and returns a bool, one returns a
 * string and can ask for Base64, and one reads a multi-page TIFF and returns a success flag paired
 * with a sequence of strings. All three share the same defaults: pixel units, no aspect keeping,
 * JPEG quality 75, 72 dpi and colour.
 */
using System.Collections.Generic;
using Evdanor.ImageProcessing.Models;
using Evdanor.ImageProcessing.Models.Enums;

namespace Evdanor.ImageProcessing.Interfaces;

public interface IThumbnailCreator
{
    bool CreateThumbnail(string sourceFile, string thumbnailFile, ThumbnailType thumbnailType, int width, int height, UnitType unitType = UnitType.Pixel, KeepAspectType keepAspect = KeepAspectType.None, bool highQuality = false, int jpegQuality = 75, int dpi = 72, ColorMode colorMode = ColorMode.Color);
    /// <summary>
    /// Unlike the other two methods, this one takes no target file or ThumbnailType, and only it
    /// has returnAsBase64.
    /// </summary>
    string CreateThumbnailInMemory(string sourceFile, int width, int height, UnitType unitType = UnitType.Pixel, KeepAspectType keepAspect = KeepAspectType.None, bool highQuality = false,
        int jpegQuality = 75, int dpi = 72, ColorMode colorMode = ColorMode.Color, bool returnAsBase64 = false);
    KeyValuePair<bool, IEnumerable<string>> CreateThumbnailFromMultiTiff(string sourceFile, string thumbnailFile, ThumbnailType thumbnailType, int width, int height, UnitType unitType = UnitType.Pixel, KeepAspectType keepAspect = KeepAspectType.None, bool highQuality = false, int jpegQuality = 75, int dpi = 72, ColorMode colorMode = ColorMode.Color);
}
