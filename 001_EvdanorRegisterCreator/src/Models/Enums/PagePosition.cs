/*
 * Where AddPage places client info: nowhere, centred, or bottom right.
 */
namespace Evdanor.RegisterCreator.Models.Enums
{
    public enum PagePosition
    {
        None,
        CenterCenter,
        BottomRight
    }
}
