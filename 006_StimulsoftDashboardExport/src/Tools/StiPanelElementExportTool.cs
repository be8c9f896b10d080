/*
 * Exports a dashboard panel element as a filled container covering the target rect. If the element
 * carries a watermark with image, text or weave enabled, that watermark is handed to the
 * destination panel.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Export.Tools
{
	public class StiPanelElementExportTool : StiElementExportTool
    {
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            // Opacity is turned off here, so the panel background is exported without
            // transparency.
            var color = StiDashboardStyleHelper.GetBackColor(element, null, allowOpacity: false);

            var container = new StiContainer(rect)
            {
                Name = element.Name + "_Content",
                Brush = new StiSolidBrush(color)
            };
            destination.Components.Add(container);

            // Elements without a watermark, or with all three watermark parts disabled, leave the
            // destination's TagValue unchanged.
            if (element is IStiDashboardWatermark dashboardElement)
            {
                if (dashboardElement.DashboardWatermark.ImageEnabled ||
                    dashboardElement.DashboardWatermark.TextEnabled ||
                    dashboardElement.DashboardWatermark.WeaveEnabled)
                {
                    // The watermark is handed over through TagValue. The container built above is
                    // added to the destination before this point.
                    destination.TagValue = dashboardElement.DashboardWatermark;
                }
            }
        }
    }
}
