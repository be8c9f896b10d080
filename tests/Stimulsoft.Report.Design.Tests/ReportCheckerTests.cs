using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Check;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ReportCheckerTests
    {
        /// <summary>
        /// The designer's Check for Issues (the ribbon's button runs the checker on its report) lists the report's
        /// findings in its window: a sub-report without its page.
        /// </summary>
        [Fact]
        public void TheCheckerOfTheDesignerListsTheReportsFindings()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiSubReport { Name = "SubReport1" });
            List<StiCheck> listed = null;

            DesignerDialogs.Run(report, designer => StiReportChecker.RunReportChecker(designer.Report, true), new Dictionary<string, Action<Form>>
            {
                ["StiChecksViewerForm"] = form =>
                {
                    listed = DesignerDialogs.Controls(form).OfType<StiCheckControl>().Select(c => c.Check).ToList();
                    form.Close();
                }
            }, designer => Assert.Contains(listed, c => c is StiSubReportPageZeroCheck && c.Element == designer.Report.GetComponentByName("SubReport1")));
        }
    }
}
