/*
 * Builds a chart report skeleton and lets the user set up the chart in a modal WPF window. Run
 * takes the report from StiReport.GetReport, replaces its data sources with an empty collection
 * and raises the wizard-start event. It then adds a title band holding a large centered text, and
 * a chart in the middle of the first page. The chart goes to StiChartWizardWindow, which is
 * parented to the owner and shown modally. Only an accepted dialog raises the wizard-finish event
 * and returns the report; otherwise Run returns null.
 */
using System;
using System.Drawing;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Wizard.Wpf.Wizards.Chart;
using System.Windows;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiChartReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Components", "StiChart");

        public override string ImageWinFormsPath => "Stimulsoft.Wizard.Wpf.Images.Wizards.ChartReportWinForms.png";

        public override string ImagePath => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/ChartReport.png";

        public override string ImagePath_x2 => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/ChartReport_x2.png";
        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            StiReport report = StiReport.GetReport();

            var page = report.GetCurrentPage();

            // Assigning a new collection drops any data sources the report already held, so the
            // wizard starts with an empty dictionary.
            report.Dictionary.DataSources = new StiDataSourcesCollection(report.Dictionary);
            // The start event is raised after the dictionary reset and before any component is
            // added; the finish event below fires only when the dialog is accepted.
            StiOptions.Engine.GlobalEvents.InvokeWizardStart(report, EventArgs.Empty);

            #region ReportTitleBand
            // The band spans the full page width and one fourteenth of the page height. That
            // height is passed through AlignToGrid with the report's grid size and alignment flag;
            // on a page 14 units high it starts as 1 unit.
            var reportTitleBand = new StiReportTitleBand(
                new RectangleD(
                    0,
                    0,
                    page.Width,
                    StiAlignValue.AlignToGrid(page.Height / 14d, report.Info.GridSize, report.Info.AlignToGrid)));

            reportTitleBand.Name = StiNameCreation.GenerateName(report, StiLocalization.Get("Components", "StiReportTitleBand"), "ReportTitleBand");

            report.Pages[0].Components.Add(reportTitleBand);
            #endregion

            #region TitleText
            // The text box has the same rectangle as the band, so it fills it. The doubled braces
            // in the format string produce literal braces around a generated chart name, so the
            // text holds a braced expression rather than plain words.
            var titleText = new StiText(
                new RectangleD(
                    0,
                    0,
                    page.Width,
                    StiAlignValue.AlignToGrid(page.Height / 14d, report.Info.GridSize, report.Info.AlignToGrid)))
            {
                Name = StiNameCreation.GenerateName(report, StiLocalization.Get("Components", "StiText"), "Text"),
                HorAlignment = StiTextHorAlignment.Center,
                VertAlignment = StiVertAlignment.Center,
                Font = new Font("Arial", 36, System.Drawing.FontStyle.Bold),
                TextBrush = new StiSolidBrush(Color.SaddleBrown),
                Text =
                    string.Format("{{{0}}}",
                        StiNameCreation.GenerateName(report, StiLocalization.Get("Components", "StiChart"), "Chart"))
            };

            reportTitleBand.Components.Add(titleText);
            #endregion

            #region Chart

            // The chart starts one twelfth of the page width from the left and a quarter of the
            // way down. Its width is the page width minus a sixth, and its height is half the
            // page. On a page 12 wide and 16 high that gives x 1, y 4, width 10 and height 8,
            // before grid alignment.
            var chart = new StiChart(
                StiAlignHelper.AlignToGrid(
                    new RectangleD(
                        page.Width / 12,
                        page.Height / 4,
                        page.Width - (page.Width / 6),
                        page.Height / 2), report.Info.GridSize, report.Info.AlignToGrid))
            {
                Name = StiNameCreation.GenerateName(report, StiLocalization.Get("Components", "StiChart"), "Chart"),
            };

            report.Pages[0].Components.Add(chart);
            #endregion


            #region Show Wizard
            // The window receives the chart object that is already on the page, so any change it
            // makes to that object shows up in the report returned below.
            var wizard = new StiChartWizardWindow(chart, designer);

            // A WPF Window is set as owner directly, and a native handle passed as an IntPtr is
            // attached through WindowInteropHelper. Any other owner value leaves the dialog
            // without an owner.
            if (owner is Window)
                wizard.Owner = (Window)owner;
            else if (owner is IntPtr)
            {
                var helper = new WindowInteropHelper(wizard);
                helper.Owner = (IntPtr)(object)owner;
            }

            var result = wizard.ShowDialog();
            // ShowDialog returns a nullable bool; a null or false result counts as cancel.
            if (result != null && (bool)result)
            {
                StiOptions.Engine.GlobalEvents.InvokeWizardFinish(report, EventArgs.Empty);
                
                return report;
            }

            // On cancel the report built above is not returned, and the finish event is not
            // raised.
            return null;
            #endregion
        }
    }
}
