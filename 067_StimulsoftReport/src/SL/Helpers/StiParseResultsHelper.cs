using System;
using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Report.SL.Helpers
{
    /// <summary>
    /// Reads what the host page's handler answers.
    /// </summary>
    public static class StiParseResultsHelper
    {
        public static class FromServer
        {
            /// <summary>
            /// The rendered report that the handler answers (the rendered document's XML); a report that can't be
            /// read adds its error to the list. The base report is set to it when none is known yet.
            /// </summary>
            public static StiReport ParseReportAfterRender(string xml, ref StiReport baseReport, ref List<string> errors, bool isRequestFromUser)
            {
                var report = new StiReport();
                try
                {
                    report.LoadDocument(Encoding.UTF8.GetBytes(xml ?? string.Empty));
                    if (baseReport == null) baseReport = report;
                }
                catch (Exception e)
                {
                    errors.Add(e.Message);
                }
                return report;
            }
        }
    }
}
