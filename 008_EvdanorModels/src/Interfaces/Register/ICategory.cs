/*
 * Names a register's category and subcategory, each by an id string and a name.
 */
namespace Evdanor.Models.Interfaces.Register
{
    public interface ICategory
    {
        #region Properties

        string CategoryId { get; set; }
        string SubCategoryId { get; set; }
        string CategoryName { get; set; }
        string SubCategoryName { get; set; }

        #endregion

    }
}
