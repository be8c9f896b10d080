using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// Represents the tool for rendering a combo box element (and the tree view box, which derives from it): the text
    /// of its box, the values that the user picked (its user filters), or "All" where it filters nothing or every value
    /// is picked, in the element's font and color.
    /// </summary>
    public class StiComboBoxElementExportTool : StiElementExportTool
    {
        #region Methods.Render
        protected override void RenderContent(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            if (RenderEmptyDataMessage(element, destination, rect, settings)) return;

            var text = new StiText(rect)
            {
                Name = element.Name + "_Content",
                Text = GetText(element, GetDataTable(element)),
                HorAlignment = StiTextHorAlignment.Left,
                VertAlignment = StiVertAlignment.Center,
                Margins = new StiMargins(4, 4, 0, 0),
                Page = destination.Page
            };

            if (element is IStiFont font && font.Font != null)
                text.Font = font.Font;

            // The element's own color, else (Transparent, its default) that of its control style.
            text.TextBrush = new StiSolidBrush(StiDashboardStyleHelper.GetForeColor(element, StiDashboardStyleHelper.GetControlStyle(element).ForeColor));

            destination.Components.Add(text);
        }

        private string GetText(IStiElement element, StiDataTable dataTable)
        {
            var values = (element as IStiUserFilters)?.UserFilters?
                .Where(f => f != null && f.IsEnabled)
                .Select(f => f.Value)
                .ToList() ?? new List<string>();

            if (values.Count == 0 || values.Count >= GetValuesCount(element, dataTable))
                return Loc.Get("PropertyMain", "All");

            return string.Join(", ", values);
        }
        #endregion

        #region Methods.RenderItems
        /// <summary>
        /// The number of the values that the element lists (its items, blanks as the element says).
        /// </summary>
        protected virtual int GetValuesCount(IStiElement element, StiDataTable dataTable)
        {
            var comboBoxElement = element as StiComboBoxElement;
            var items = comboBoxElement == null ? null : StiComboBoxHelper.FetchItems(comboBoxElement, dataTable, comboBoxElement.ShowBlanks);

            return items == null ? 0 : items.Length;
        }
        #endregion
    }
}
