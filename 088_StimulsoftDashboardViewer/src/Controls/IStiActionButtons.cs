using System.Collections.Generic;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    /// <summary>
    /// Gives access to the action buttons an element's holder can show: save, sort, view data,
    /// full-screen, drill up and down, filter removal, column selection, expand and collapse, and
    /// view-state buttons.
    /// </summary>
    public interface IStiActionButtons
    {
        StiSaveActionButton SaveButton { get; set; }
        StiExpandAllActionButton ExpandAllButton { get; set; }
        StiCollapseAllActionButton CollapseAllButton { get; set; }
        StiViewDataActionButton ViewDataButton { get; set; }
        StiDrillUpActionButton DrillUpButton { get; set; }
        StiDrillDownActionButton DrillDownButton { get; set; }
        StiDrillDownSelectedActionButton DrillDownSelectedButton { get; set; }
        StiDrillDownCancelActionButton DrillDownCancelButton { get; set; }
        StiFilterMultiOptionActionCheckBox FilterMultiOptionButton { get; set; }
        StiRemoveFilterActionButton RemoveFilterButton { get; set; }
        StiOpenFullScreenActionButton OpenFullScreenButton { get; set; }
        StiCloseFullScreenActionButton CloseFullScreenButton { get; set; }
        StiSortActionButton SortButton { get; set; }
        StiColumnSelectionActionButton SelectColumnsButton { get; set; }
        List<StiViewStateActionButton> ViewStateButtons { get; set; }
    }
}
