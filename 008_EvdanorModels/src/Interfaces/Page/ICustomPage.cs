/*
 * Marks a page as custom and names its custom page type.
 */
namespace Evdanor.Models.Interfaces.Page
{
    public interface ICustomPage
    {
        #region Properties
        bool IsCustomPage { get; set; }
        string CustomPageType { get; set; }
        #endregion
    }
}
