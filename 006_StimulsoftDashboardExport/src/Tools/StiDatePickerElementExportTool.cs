using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// Represents the tool for rendering a date picker element: the date or the range of dates that it sets (its user
    /// filters, or the filters of its initial value where the user set none), in the element's font and color.
    /// </summary>
    public class StiDatePickerElementExportTool : StiElementExportTool
    {
        #region Methods.Render
        protected override void RenderContent(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            var datePicker = element as StiDatePickerElement;
            var filters = datePicker?.UserFilters;
            if (filters == null || filters.Count == 0)
                filters = datePicker == null ? null : StiDatePickerHelper.FetchDefaultUserFilters(datePicker);

            var filter = filters?.FirstOrDefault(f => f != null);
            var text = new StiText(rect)
            {
                Name = element.Name + "_Content",
                Text = filter == null ? string.Empty
                    : filter.Condition == StiDataFilterCondition.Between ? $"{filter.Value} - {filter.Value2}" : filter.Value,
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
        #endregion
    }
}
