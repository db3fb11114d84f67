/*
 * Marker attribute with no members, applied for example to KiModelType.ImageTextModel.
 */
namespace Evdanor.Models.Attributes
{
    public class IgnoreOnView : System.Attribute
    {
    }
}
