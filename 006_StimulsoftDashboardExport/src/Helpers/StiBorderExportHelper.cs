/*
 * Copies a dashboard element's simple border onto an export component and marks it Topmost.
 * Nothing happens unless the element implements IStiSimpleBorder and the component implements
 * IStiBorder.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;

namespace Stimulsoft.Dashboard.Export.Helpers
{
    public static class StiBorderExportHelper
    {
        #region Methods
        public static void Render(IStiElement element, StiComponent component, StiDashboardExportSettings settings)
        {
            if (element is IStiSimpleBorder && component as IStiBorder != null)
            {
                // A null settings object counts as borders enabled, so callers that pass no
                // settings still get borders; only an explicit RenderBorders of false suppresses
                // them.
                if (settings == null || settings.RenderBorders)
                {
                    ((IStiBorder)component).Border = ((IStiSimpleBorder)element).Border.GetBorder();
                    ((IStiBorder)component).Border.Topmost = true;
                }
            }
        }
        #endregion
    }
}
