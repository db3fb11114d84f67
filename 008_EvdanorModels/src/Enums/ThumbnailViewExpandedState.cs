/*
 * Thumbnail view size state; Normal = 0 is the default value.
 */
namespace Evdanor.Models.Enums
{
    public enum ThumbnailViewExpandedState
    {
        Normal = 0,
        Expanded = 1
    }
}
