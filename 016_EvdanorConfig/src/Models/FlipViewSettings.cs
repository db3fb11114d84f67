/*
 * Page layout for a grid. The defaults give 2 rows × 3 columns, which matches 6 elements per page,
 * but the constructors do not check that the three values agree.
 */
namespace Evdanor.Config.Models
{
    public class FlipViewSettings
    {
        public int ElementsPerPage { get; set; } = 6;

        public int GridRows { get; set; } = 2;

        public int GridColumns { get; set; } = 3;

        public int InitialPageIndex { get; set; } = 0;

        public FlipViewSettings() { }

        public FlipViewSettings(int elementsPerPage, int gridRows, int gridColumns, int înitialPageIdx = 0)
        {
            ElementsPerPage = elementsPerPage;
            GridRows = gridRows;
            GridColumns = gridColumns;
            InitialPageIndex = înitialPageIdx;
        }
    }
}
