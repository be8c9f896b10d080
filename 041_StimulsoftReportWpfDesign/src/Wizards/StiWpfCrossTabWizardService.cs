/*
 * Provides the cross-tab entry in the designer's wizard list. CreateReport builds a report page
 * with a centered title band and a cross-tab placed near the top of the page. It temporarily
 * points that report's dictionary at the caller's data sources, opens the cross-tab designer
 * window on the new cross-tab, and returns the report when the window is confirmed. Wizard start
 * and finish global events bracket the run.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [StiToolbox(false)]
    public class StiWpfCrossTabWizardService : StiWpfWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Components", "StiCrossTab");
        #endregion

        #region Methods
        public override StiReport CreateReport(StiReport report)
        {
            // A missing report is replaced by an empty one, so the Info and Dictionary reads below
            // always have an object to work on.
            if (report == null)
            {
                report = new StiReport();
            }

            var currentReport = StiReport.GetReport();
            var currentPage = currentReport.GetCurrentPage();
            // The new report's own data sources are kept so they can be put back before the
            // finished report is returned.
            var oldDataSources = currentReport.Dictionary.DataSources;
            // The caller's collection is assigned directly rather than copied, so the cross-tab
            // designer sees exactly the caller's sources.
            currentReport.Dictionary.DataSources = report.Dictionary.DataSources;

            currentReport.Designer = report.Designer;

            StiOptions.Engine.GlobalEvents.InvokeWizardStart(currentReport, System.EventArgs.Empty);

            // The title band is one fourteenth of the page height, aligned to the grid, and uses
            // the same layout as the chart wizard.
            var rect = new RectangleD(0, 0, currentPage.Width, StiAlignValue.AlignToGrid(currentPage.Height / 14, report.Info.GridSize, report.Info.AlignToGrid));

            var reportTitle = new StiReportTitleBand(rect);
            reportTitle.Name = StiNameCreation.GenerateName(currentReport, StiLocalization.Get("Components", "StiReportTitleBand"), "ReportTitleBand");
            currentReport.Pages[0].Components.Add(reportTitle);

            var text = new StiText(rect, StiNameCreation.GenerateName(currentReport, StiLocalization.Get("Components", "StiCrossTab"), "CrossTab"));
            text.Name = StiNameCreation.GenerateName(currentReport, StiLocalization.Get("Components", "StiText"), "Text");
            text.HorAlignment = StiTextHorAlignment.Center;
            text.VertAlignment = StiVertAlignment.Center;
            text.Font = new Font("Arial", 36, FontStyle.Bold);
            text.TextBrush = new StiSolidBrush(Color.SaddleBrown);
            reportTitle.Components.Add(text);

            // The cross-tab is inset by one twelfth of the width on each side. It starts a tenth
            // of the way down and is a quarter of the page tall, so on a page 40 tall it spans y 4
            // to 14.
            rect = new RectangleD(currentPage.Width / 12, currentPage.Height / 10, currentPage.Width - currentPage.Width / 6, currentPage.Height / 4);
            rect = StiAlignHelper.AlignToGrid(rect, report.Info.GridSize, report.Info.AlignToGrid);

            var crossTab = new StiCrossTab(rect);
            // CreateName is applied to the generated name before it is assigned to the cross-tab.
            crossTab.Name = StiNameCreation.CreateName(currentReport, StiNameCreation.GenerateName(currentReport, StiLocalization.Get("Components", "StiCrossTab"), "CrossTab"));
            currentReport.Pages[0].Components.Add(crossTab);

            // When no designer is attached this is null, and it is still passed to the cross-tab
            // window.
            var designerWindow = report.Designer?.DesignerControl as StiWpfDesignerControl;
            var crossTabWindow = new StiWpfCrossTabDesignerWindow(designerWindow, crossTab);
            if (report.Designer != null)
            {
                crossTabWindow.Owner = StiWindowHelper.FindWindow(designerWindow);
            }

            var res = crossTabWindow.ShowDialog();
            if (res != null && (bool)res)
            {
                // The dictionary gets its own data sources back before the finish event fires and
                // the report is returned.
                currentReport.Dictionary.DataSources = oldDataSources;
                StiOptions.Engine.GlobalEvents.InvokeWizardFinish(currentReport, System.EventArgs.Empty);
                return currentReport;
            }

            return null;
        }
        #endregion
    }
}
