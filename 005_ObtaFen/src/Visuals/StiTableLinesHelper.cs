/*
 * Shows and repaints the page view's table-line overlay in table mode. It hides the overlay
 * outside table mode and while components are being resized, since && binds before ||.
 */
using ObtaFen.Controls;
using Stimulsoft.Report.Design;

namespace ObtaFen.Visuals
{
    internal static class StiTableLinesHelper
    {
        public static void UpdateTableLines(StiPageViewControl pv)
        {
            if (pv.Page.Report.Info.IsComponentsMoving && pv.Page.Report.Info.CurrentAction == Stimulsoft.Base.Drawing.StiAction.Size || !StiTableHelper.IsTableMode(pv.Page.Report.Designer))
                pv.tableLines.Hide();
            else
            {
                pv.tableLines.Show();

                pv.tableLines.InvalidateVisual();
            }
        }
    }
}
