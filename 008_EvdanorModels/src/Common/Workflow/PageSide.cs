/*
 * Side of a page; Front = 0 is the default value.
 */
namespace Evdanor.Models.Common.Workflow
{
    public enum PageSide
    {
        Front = 0,
        Back = 1
    }
}
