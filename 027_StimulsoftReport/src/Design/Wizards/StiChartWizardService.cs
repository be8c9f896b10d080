/*
 * Builds a new single-page report for the chart wizard. It copies the caller's data sources into a
 * fresh report, adds a title band holding a large centred caption, places a chart in the middle of
 * the page and opens the chart editor on it. The wizard start event is raised before the layout is
 * built. The finish event is raised only after the editor closes with OK; otherwise the method
 * returns null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;

using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Report.Design.Wizards
{
    [StiServiceCategoryBitmap(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
    [StiToolbox(true)]
    public class StiChartWizardService : StiWizardService
    {
        #region Properties
        /// <summary>
        /// Gets a name of the reports wizard.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("Components", "StiChart");

        /// <summary>
        /// Gets a help URL.
        /// </summary>
        public override string HelpUrl => StiHelpProvider.Designer.CreatingReportsChartWizard;

        /// <summary>
        /// Gets a bitmap of a wizard.
        /// </summary>
        public override Bitmap Image => StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ChartReport.png", false, default(StiErrorProcessing));
        #endregion

        #region Methods
        public override StiReport CreateReport(StiReport report)
        {
            // Without a caller report, a blank one supplies no data sources and provides the grid
            // settings used below.
            if (report == null)
                report = new StiReport();

            var emptyReport = StiReport.GetReport();
            var page = emptyReport.GetCurrentPage();

            // A new collection owned by the new report's dictionary receives the caller's data
            // sources, so the chart editor can bind to them.
            emptyReport.Dictionary.DataSources = new StiDataSourcesCollection(emptyReport.Dictionary);
            emptyReport.Dictionary.DataSources.AddRange(report.Dictionary.DataSources);

            emptyReport.Designer = report.Designer;

            StiOptions.Engine.GlobalEvents.InvokeWizardStart(emptyReport, EventArgs.Empty);

            // The title band spans the full page width and one fourteenth of the page height; a
            // page 28 units tall gives a 2-unit band before grid alignment.
            var rect = new RectangleD(0, 0, page.Width, StiAlignValue.AlignToGrid(page.Height / 14, report.Info.GridSize, report.Info.AlignToGrid));
            var repTitle = new StiReportTitleBand(rect)
            {
                Name = StiNameCreation.GenerateName(emptyReport, StiLocalization.Get("Components", "StiReportTitleBand"), "ReportTitleBand")
            };
            emptyReport.Pages[0].Components.Add(repTitle);

            var textTitle = new StiText(rect, StiNameCreation.GenerateName(emptyReport, StiLocalization.Get("Components", "StiChart"), "Chart"))
            {
                Name = StiNameCreation.GenerateName(emptyReport, StiLocalization.Get("Components", "StiText"), "Text"),
                HorAlignment = StiTextHorAlignment.Center,
                VertAlignment = StiVertAlignment.Center,
                Font = new Font("Arial", 36, FontStyle.Bold),
                TextBrush = new StiSolidBrush(Color.SaddleBrown)
            };

            repTitle.Components.Add(textTitle);

            // The chart has a one-twelfth margin on each side and covers the middle half
            // vertically; a page 24 wide and 32 tall gives left 2, width 20, top 8, height 16.
            rect = new RectangleD(page.Width / 12, page.Height / 4, page.Width - page.Width / 6, page.Height / 2);
            rect = StiAlignHelper.AlignToGrid(rect, report.Info.GridSize, report.Info.AlignToGrid);

            var chart = new StiChart(rect) { Name = StiNameCreation.GenerateName(emptyReport, StiLocalization.Get("Components", "StiChart"), "Chart") };
            emptyReport.Pages[0].Components.Add(chart);

            using (var form = new StiChartEditorForm(chart))
            {
                if (chart != null) chart.Report?.Designer?.DesignerControl.AddOwnedForm(form);
                // Cancelling the editor discards the built report and returns null.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    StiOptions.Engine.GlobalEvents.InvokeWizardFinish(emptyReport, EventArgs.Empty);
                    return emptyReport;
                }

                return null;
            }
        }
        #endregion
    }
}
