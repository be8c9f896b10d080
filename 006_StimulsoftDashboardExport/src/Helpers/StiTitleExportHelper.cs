using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Export.Helpers
{
    /// <summary>
    /// Exports the title of an element as a text at the top of the panel, in the title's font, colors and alignment.
    /// </summary>
    public static class StiTitleExportHelper
    {
        #region Methods
        /// <summary>
        /// Adds the title (where the element shows one) to the panel and returns the rest of the panel's area below it, in
        /// the panel's own coordinates.
        /// </summary>
        public static RectangleD Render(IStiElement element, StiPanel panel, StiDashboardExportSettings settings)
        {
            var rect = new RectangleD(0, 0, panel.Width, panel.Height);
            var title = (element as IStiTitleElement)?.Title;
            if (title == null || !title.Visible || string.IsNullOrWhiteSpace(title.Text)) return rect;

            var height = Math.Min(StiTitleMeasureHelper.MeasureTitle(rect, title, title.Text).Height, rect.Height);
            panel.Components.Add(new StiText(new RectangleD(0, 0, rect.Width, height))
            {
                Name = element.Name + "_Title",
                Text = title.Text,
                Font = title.Font,
                TextBrush = new StiSolidBrush(StiDashboardStyleHelper.GetForeColor(element, title.ForeColor)),
                Brush = new StiSolidBrush(title.BackColor),
                HorAlignment = title.HorAlignment == StiHorAlignment.Center ? StiTextHorAlignment.Center
                    : title.HorAlignment == StiHorAlignment.Right ? StiTextHorAlignment.Right : StiTextHorAlignment.Left,
                VertAlignment = StiVertAlignment.Center,
                Page = panel.Page
            });

            return new RectangleD(0, height, rect.Width, rect.Height - height);
        }
        #endregion
    }
}
