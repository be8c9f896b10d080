using System;
using Stimulsoft.Report.Print;

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Engine
        {
            public static partial class GlobalEvents
            {
                /// <summary>
                /// Occur before and after a print provider prints a page of a rendered report; the
                /// sender is the print provider.
                /// </summary>
                public static event StiPrintPageEventHandler ReportPrintingPage;

                public static event StiPrintPageEventHandler ReportPrintedPage;

                public static void InvokeReportPrintingPage(object sender, StiPrintPageEventArgs e)
                {
                    ReportPrintingPage?.Invoke(sender, e);
                }

                public static void InvokeReportPrintedPage(object sender, StiPrintPageEventArgs e)
                {
                    ReportPrintedPage?.Invoke(sender, e);
                }
            }
        }
    }
}
