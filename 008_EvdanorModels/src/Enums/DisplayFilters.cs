/*
 * Groups the display filter settings. The constructor sets the deleted, page info, expanded and
 * control page states, while BlendThirdState and ColorBlindMode keep their enum's zero value.
 */
namespace Evdanor.Models.Enums
{
    public class DisplayFilters
    {
        public DisplayFilters()
        {
            DeletedState = DisplayDeletedState.DocumentsOnly;
            PageInfoState = DisplayPageInfoState.Inactive;
            ExpandedState = ThumbnailViewExpandedState.Normal;
            ControlPageState = ControlPageState.Inactive;
        }

        public DisplayDeletedState DeletedState { get; set; }

        public DisplayPageInfoState PageInfoState { get; set; }

        public ThumbnailViewExpandedState ExpandedState { get; set; }

        public ControlPageState ControlPageState { get; set; }

        public BlendThirdState BlendThirdState { get; set; }

        public ColorBlindMode ColorBlindMode { get; set; }

        /// <summary>
        /// This is a public field, not a property, so it starts false and Helper.GetProperties does
        /// not list it.
        /// </summary>
        public bool ShowAdvancedView;
    }
}
