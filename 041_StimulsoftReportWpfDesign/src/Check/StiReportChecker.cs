/*
 * Opens the report checker modally, either for a given report or with none so that the window
 * loads one itself.
 */
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign.Check
{
    /// <summary>
    /// Represents the methods of the Report Checker.
    /// </summary>
    public static class StiReportChecker
	{
		public static void RunReportChecker()
		{
			RunReportChecker(null);
		}

		public static void RunReportChecker(StiReport report)
		{
			var checkViewer = new StiChecksViewerWindow(report);
			// The owner is set only when the report belongs to a designer.
			if (report != null && report.Designer != null)
				checkViewer.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);
			checkViewer.ShowDialog();
		}
	}
}
