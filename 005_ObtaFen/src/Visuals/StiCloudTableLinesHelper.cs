/*
 * Decides whether a page view's table guide lines are visible. They are shown and repainted in
 * table mode, and hidden otherwise.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using System.Windows;

namespace ObtaFen.Visuals
{
    internal static class StiCloudTableLinesHelper
    {
        #region Methods
        public static void UpdateTableLines(ObtaFen.Controls.StiCloudPageViewControl pv)
        {
            // The lines are hidden only while components are moving under the Move action; any
            // other state falls through to the table-mode check.
            if (!pv.Page.Report.Info.IsComponentsMoving || pv.Page.Report.Info.CurrentAction != StiAction.Move)
            {
                if (StiTableHelper.IsTableMode(pv.Page.Report.Designer))
                {
                    pv.tableLines.Show();
                    pv.tableLines.InvalidateVisual();
                    return;
                }
            }

            pv.tableLines.Hide();
        }
        #endregion
    }
}
