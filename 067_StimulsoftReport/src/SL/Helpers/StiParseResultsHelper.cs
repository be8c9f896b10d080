using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SL.Helpers
{
    /// <summary>
    /// Reads what the host page's handler answers and writes what is sent to it.
    /// </summary>
    public static class StiParseResultsHelper
    {
        /// <summary>
        /// A text as the host page's handler reads and answers it: base64 of its UTF-8 bytes.
        /// </summary>
        public static string EncodeString(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? string.Empty));
        }

        public static string DecodeString(string value)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(value ?? string.Empty));
        }

        public static class ToServer
        {
            /// <summary>
            /// The connection to test: the engine's request (the connection's type and its connection string) in base64.
            /// </summary>
            public static string GetTestConnectionSettings(PriviVel database, string connectionString)
            {
                return Convert.ToBase64String(global::Stimulsoft.Report.WCFService.StiParseResultsHelper.ToServer.GetTestConnectionSettings(database, connectionString));
            }

            /// <summary>
            /// The report and its edited code, each encoded, for the handler that packs the code into the report's script.
            /// </summary>
            public static string GetXmlSaveReportScript(StiReport report, string script)
            {
                return new XElement("SaveReportScript",
                    new XElement("report", EncodeString(report.SaveToString())),
                    new XElement("script", EncodeString(script))).ToString();
            }
        }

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
