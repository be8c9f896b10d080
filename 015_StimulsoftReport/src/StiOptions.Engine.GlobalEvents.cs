using System;
using System.ComponentModel;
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

                /// <summary>
                /// Occur before a viewer loads a document into the report and before it saves the
                /// report's document; the sender is the report. A handler that sets Cancel stops it.
                /// </summary>
                public static event CancelEventHandler LoadingDocumentInViewer;

                public static event CancelEventHandler SavingDocumentInViewer;

                /// <summary>
                /// Returns true when a handler stopped the load.
                /// </summary>
                public static bool InvokeLoadingDocumentInViewer(StiReport report)
                {
                    var e = new CancelEventArgs();
                    LoadingDocumentInViewer?.Invoke(report, e);
                    return e.Cancel;
                }

                /// <summary>
                /// Returns true when a handler stopped the save.
                /// </summary>
                public static bool InvokeSavingDocumentInViewer(StiReport report)
                {
                    var e = new CancelEventArgs();
                    SavingDocumentInViewer?.Invoke(report, e);
                    return e.Cancel;
                }

                /// <summary>
                /// Occurs before the help viewer opens its help; a handler that shows a help of its own
                /// sets Handled, and the viewer then shows none.
                /// </summary>
                public static event HandledEventHandler OpenCustomHelp;

                public static bool InvokeOpenCustomHelp(object sender)
                {
                    var e = new HandledEventArgs();
                    OpenCustomHelp?.Invoke(sender, e);
                    return e.Handled;
                }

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
