/*
 * Holds optional item-list settings: sorting, view mode, and filters by text or item identifier,
 * each of which may be left null.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiItemOptions : Base.StiObject
    {
        #region Properties

        public StiSortType? SortType { get; set; }

        public StiSortDirection? SortDirection { get; set; }

        public StiItemsViewMode? ViewMode { get; set; }

        public string FilterText { get; set; }

        public StiItemIdent? FilterIdent { get; set; }

        #endregion
    }
}
