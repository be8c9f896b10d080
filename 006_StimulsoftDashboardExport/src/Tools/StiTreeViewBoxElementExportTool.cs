/*
 * Exports a tree-view box element by reusing the combo-box export unchanged, except for how its
 * values are counted. The count comes from the element's tree items rather than the raw table
 * rows.
 */
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Export.Tools
{
    public class StiTreeViewBoxElementExportTool : StiComboBoxElementExportTool
    {
        #region Methods.Render
        public override void Render(IStiElement element, StiPanel destination, Stimulsoft.Base.Drawing.RectangleD rect, Settings.StiDashboardExportSettings settings)
        {
            base.Render(element, destination, rect, settings);
        }
        #endregion

        #region Methods.RenderItems
        /// <summary>
        /// Counts the top-level items that StiTreeViewHelper.FetchItems builds from the table, with
        /// blank values included only when ShowBlanks is set. A null result counts as 0.
        /// </summary>
        protected override int GetValuesCount(IStiElement element, Data.Engine.StiDataTable dataTable)
        {
            var comboBoxElement = element as IStiTreeViewBoxElement;
            var items = StiTreeViewHelper.FetchItems(dataTable, comboBoxElement.ShowBlanks);

            return items == null ? 0 : items.Count;
        }
        #endregion
    }
}
