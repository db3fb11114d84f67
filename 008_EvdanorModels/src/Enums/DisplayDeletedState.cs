/*
 * Display filter for deleted items, values 0 to 3, with Inactive as the default.
 */
namespace Evdanor.Models.Enums
{
    public enum DisplayDeletedState
    {
        Inactive = 0,
        DocumentsOnly = 1,
        DeleteOnly = 2,
        DocumentAndDeleted = 3
    }
}
