/*
 * Provides the chart entry in the designer's wizard list. CreateReport builds a report page
 * holding a title band with a large centered caption and a chart that fills the middle of the
 * page. It copies the caller's data sources into that report, opens the cloud chart wizard dialog
 * on the chart, and returns the report only when the dialog is confirmed. Wizard start and finish
 * global events bracket the process.
 */
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [StiToolbox(false)]
    public class StiWpfChartWizardService : StiWpfWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Components", "StiChart");
        #endregion

        #region Methods
        public override StiReport CreateReport(StiReport report)
        {
            var currentReport = StiReport.GetReport();
            var currentPage = currentReport.GetCurrentPage();

            // A fresh collection owned by the new report's dictionary is filled with the caller's
            // data sources, so the chart wizard can bind to them.
            currentReport.Dictionary.DataSources = new StiDataSourcesCollection(currentReport.Dictionary);
            currentReport.Dictionary.DataSources.AddRange(report.Dictionary.DataSources);

            // Sharing the designer gives the new report the same designer context, which is also
            // used below to find an owner window.
            currentReport.Designer = report.Designer;

            StiOptions.Engine.GlobalEvents.InvokeWizardStart(currentReport, System.EventArgs.Empty);

            // The title band spans the page width and one fourteenth of its height, aligned to the
            // caller's grid settings. For a page 28 units tall the band is 2 units before
            // alignment.
            var rect = new RectangleD(0, 0, currentPage.Width, StiAlignValue.AlignToGrid(currentPage.Height / 14, report.Info.GridSize, report.Info.AlignToGrid));

            var reportTitle = new StiReportTitleBand(rect);
            reportTitle.Name = StiNameCreation.GenerateName(currentReport, StiLocalization.Get("Components", "StiReportTitleBand"), "ReportTitleBand");
            currentReport.Pages[0].Components.Add(reportTitle);

            var text = new StiText(rect, StiNameCreation.GenerateName(currentReport, StiLocalization.Get("Components", "StiChart"), "Chart"));
            text.Name = StiNameCreation.GenerateName(currentReport, StiLocalization.Get("Components", "StiText"), "Text");
            text.HorAlignment = StiTextHorAlignment.Center;
            text.VertAlignment = StiVertAlignment.Center;
            text.Font = new Font("Arial", 36, FontStyle.Bold);
            text.TextBrush = new StiSolidBrush(Color.SaddleBrown);
            reportTitle.Components.Add(text);

            // The chart is inset by one twelfth of the page width on each side and starts a
            // quarter of the way down at half the page height. On a page 24 wide and 32 tall this
            // gives x 2, width 20, y 8, height 16.
            rect = new RectangleD(currentPage.Width / 12, currentPage.Height / 4, currentPage.Width - currentPage.Width / 6, currentPage.Height / 2);
            rect = StiAlignHelper.AlignToGrid(rect, report.Info.GridSize, report.Info.AlignToGrid);

            var chart = new StiChart(rect);
            chart.Name = StiNameCreation.GenerateName(currentReport, StiLocalization.Get("Components", "StiChart"), "Chart");
            currentReport.Pages[0].Components.Add(chart);

            var wizard = new StiCloudChartWizardWindow(chart);
            // The wizard gets an owner window only when a designer is attached. Otherwise it opens
            // unowned.
            if (report.Designer != null)
            {
                wizard.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);
            }

            var res = wizard.ShowDialog();
            // ShowDialog returns a nullable bool. Both null and false count as cancel, which
            // returns null without raising the finish event.
            if (res != null && (bool)res)
            {
                StiOptions.Engine.GlobalEvents.InvokeWizardFinish(currentReport, System.EventArgs.Empty);
                return currentReport;
            }

            return null;
        }
        #endregion
    }
}
