using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    /// <summary>
    /// The interactions of the shown components: hyperlinks, sorting, the drill-down tabs (the main report first,
    /// then a tab for each drill-down report) and the interactions of charts.
    /// </summary>
    public partial class StiViewerControl
    {
        #region Methods.Interaction
        /// <summary>
        /// Returns the text of the hyperlink that the view shows for the component: a bookmark ("#name") by its
        /// name, another hyperlink as it is.
        /// </summary>
        private string ProcessHyperlink(string hyperlink)
        {
            if (string.IsNullOrEmpty(hyperlink))
                return string.Empty;

            return hyperlink.StartsWith("#") ? hyperlink.TrimStart('#') : hyperlink;
        }

        /// <summary>
        /// Sorts the data of the band of the interaction by its column. The engine renders no interactive
        /// sorting (it keeps no sorting states of interactions), so nothing is sorted and the report is not
        /// rendered again.
        /// </summary>
        private bool ProcessInteractionSorting(IStiInteraction interaction, StiReport report, StiPage page, StiComponent comp, ref bool needReturn, PointerReleasedEventArgs e)
        {
            needReturn = false;
            return false;
        }

        /// <summary>
        /// Takes the sorting of the bands after an interaction render into their interactions; with no
        /// interactive sorting in the engine, there is none to take.
        /// </summary>
        private void RefreshInteractions()
        {
        }

        // The engine's components keep no interaction styles (a hover or selected look of their own), so entering,
        // leaving or clicking a component changes no look; the public events are raised by the callers.
        private void InvokeMouseEnterComponentInteraction(StiComponent comp)
        {
        }

        private void InvokeMouseLeaveComponentInteraction(StiComponent comp)
        {
        }

        private void InvokeClickComponentInteraction(StiComponent comp)
        {
        }

        /// <summary>
        /// Gives the drill-down report the values of the component's drill-down parameters as its variables.
        /// </summary>
        private void FillDrillDownParameters(StiComponent comp, StiReport report, StiSeriesInteractionData seriesInteraction)
        {
            if (comp?.DrillDownParameters == null || report == null)
                return;

            foreach (var parameter in comp.DrillDownParameters)
            {
                if (!string.IsNullOrEmpty(parameter.Key))
                    report[parameter.Key] = parameter.Value;
            }
        }
        #endregion

        #region Methods.ChartInteraction
        // The interactions of charts (tool tips, hyperlinks and drill-down of their series, dragging a series) are
        // found in the regions that the chart visual records while it draws; the chart visual is not built (it
        // needs the animation painter of charts, which no part holds), so a point over a chart meets no series.
        private StiChartInteractionResult ProcessChartInteractionClick(Point pos, StiComponent comp, RectangleD rect)
        {
            return new StiChartInteractionResult();
        }

        private StiChartInteractionResult ProcessChartInteractionMouseEnter(Point pos, StiComponent comp, RectangleD rect)
        {
            return new StiChartInteractionResult();
        }

        private StiChartInteractionResult ProcessChartInteractionOldLeaveNewEnter(Point pos, StiComponent comp, RectangleD rect)
        {
            return new StiChartInteractionResult();
        }

        private void ProcessChartInteractionMouseLeave(StiComponent comp)
        {
            chartInteractionLatestChart = null;
        }

        private void ProcessChartInteractionMouseDown(Point pos, StiComponent comp, RectangleD rect)
        {
            chartInteractionDragEnabled = false;
        }

        private void ProcessChartInteractionMouseUp(Point pos, StiComponent comp, RectangleD rect)
        {
            chartInteractionDragEnabled = false;
        }

        private void ProcessChartInteractionDrag(Point pos)
        {
        }

        private void ProcessChartInteractionDragStop()
        {
            chartInteractionDragEnabled = false;
            chartInteractionDragChart = null;
        }
        #endregion

        #region Methods.Report tabs
        private void AddMainReportToTabs()
        {
            if (Report == null)
                return;

            mainReport = Report;
            Reports.Add(Report);
            tabStripReports.Items.Add(new TabItem { Header = GetReportTabHeader(Report), Tag = Report });
        }

        private void AddReportToTabs(StiReport report, StiComponent comp, StiDrillDownMode mode)
        {
            if (report == null)
                return;

            Reports.Add(report);
            tabStripReports.Items.Add(new TabItem { Header = GetReportTabHeader(report), Tag = comp });
        }

        private static string GetReportTabHeader(StiReport report)
        {
            return string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;
        }

        /// <summary>
        /// Shows the report of the chosen tab.
        /// </summary>
        private void TabStripReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var index = tabStripReports.SelectedIndex;
            if (lockTabControlSelected || index < 0 || index >= Reports.Count || Reports[index] == report)
                return;

            lockRefreshReports = true;
            try
            {
                Report = Reports[index];
            }
            finally
            {
                lockRefreshReports = false;
            }
        }

        /// <summary>
        /// Closes the tab of the shown drill-down report (the main report's tab stays) and shows the one before it.
        /// </summary>
        private void ButtonCloseReport_Click(object sender, RoutedEventArgs e)
        {
            var index = tabStripReports.SelectedIndex;
            if (index < 1 || index >= Reports.Count)
                return;

            lockTabControlSelected = true;
            try
            {
                tabStripReports.Items.RemoveAt(index);
                Reports.RemoveAt(index);
            }
            finally
            {
                lockTabControlSelected = false;
            }

            tabStripReports.SelectedIndex = index - 1;
            TabStripReports_SelectionChanged(tabStripReports, null);

            if (tabStripReports.Items.Count < 2)
                stackPanelReports.IsVisible = false;
        }
        #endregion
    }
}
