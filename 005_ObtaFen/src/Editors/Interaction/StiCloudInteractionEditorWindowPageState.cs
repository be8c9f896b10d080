/*
 * Enumerates page states of the interaction editor window: collapsing, drill-down and its
 * parameters, sorting, selection, bookmarks, hyperlinks, tags and tooltips.
 */
namespace ObtaFen.Editors.Interaction
{
    #region StiCloudInteractionEditorWindowPageState
    public enum StiCloudInteractionEditorWindowPageState
    {
        PageCollapsed,
        PageCrossCollapsed,
        PageDrilldown,
        PageDrilldownParameters,
        PageSort,
        PageSelection,
        PageBookmark,
        PageHyperlink,
        PageTag,
        PageTooltip
    }
    #endregion
}
