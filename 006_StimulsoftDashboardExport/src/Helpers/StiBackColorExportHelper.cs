/*
 * Sets an export component's back color from the dashboard element's style through
 * StiDashboardStyleHelper; components that do not implement IStiBackColor are left unchanged.
 */
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Export.Helpers
{
    public static class StiBackColorExportHelper
    {
        #region Methods
        public static void Render(IStiElement element, StiComponent component)
        {
            if (component is IStiBackColor)
            {
                ((IStiBackColor)component).BackColor = StiDashboardStyleHelper.GetBackColor(element, null);
            }
        } 
        #endregion
    }
}
