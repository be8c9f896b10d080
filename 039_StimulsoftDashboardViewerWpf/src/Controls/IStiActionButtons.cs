/*
 * Groups the action controls an element can show (menus, buttons, a check box and a set of
 * view-state buttons) behind one contract, so other code can reach them without the concrete
 * control type.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    public interface IStiActionButtons
    {
        Menu SaveButton { get; set; }
        StiActionMenuItem MenuItemButton { get; set; }
        StiActionButton ViewDataButton { get; set; }
        Menu SortButton { get; set; }
        StiActionMenuItem SortMenuItemButton { get; set; }
        StiActionButton OpenFullScreenButton { get; set; }
        StiActionButton DrillUpButton { get; set; }
        StiActionButton DrillDownButton { get; set; }
        StiActionButton DrillDownCancelButton { get; set; }
        StiActionButton DrillDownSelectedButton { get; set; }
        StiActionButton RemoveFilterButton { get; set; }
        StiActionCheckBox FilterMultiOptionButton { get; set; }
        StiActionButton CloseFullScreenButton { get; set; }
        Menu SelectColumnsMenu { get; set; }
        StiActionMenuItem SelectColumnsButton { get; set; }
        /// <summary>
        /// A list, so any number of view-state buttons can be held.
        /// </summary>
        List<StiActionButton> ViewStateButtons { get; set; }
    }
}
