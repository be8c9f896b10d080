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
                /// Occurs before a viewer opens the report of a drill-down; a handler may replace or clear its name.
                /// </summary>
                public static event EventHandler<StiCheckDrillDownReportEventArgs> CheckDrillDownReport;

                public static void InvokeCheckDrillDownReport(object sender, StiCheckDrillDownReportEventArgs e) => CheckDrillDownReport?.Invoke(sender, e);

                /// <summary>
                /// Occurs when a viewer takes the report of a drill-down (the sender is the component); a handler may
                /// give another report or cancel it.
                /// </summary>
                public static event Events.StiGetDrillDownReportEventHandler GetDrillDownReport;

                public static void InvokeGetDrillDownReport(object sender, Events.StiGetDrillDownReportEventArgs e) => GetDrillDownReport?.Invoke(sender, e);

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

                /// <summary>
                /// Occurs after components or a text are pasted in the designer.
                /// </summary>
                public static event EventHandler<Events.StiPastedEventArgs> Pasted;

                public static void InvokePasted(object sender, Events.StiPastedEventArgs e)
                {
                    Pasted?.Invoke(sender, e);
                }

                /// <summary>
                /// Occur before the designer cuts, copies or pastes the selection; a handler that sets Allow to false stops it.
                /// </summary>
                public static event EventHandler<Events.StiAllowClipboardOperationEventArgs> AllowCutOperation;
                public static event EventHandler<Events.StiAllowClipboardOperationEventArgs> AllowCopyOperation;
                public static event EventHandler<Events.StiAllowClipboardOperationEventArgs> AllowPasteOperation;

                public static void InvokeAllowCutOperation(object sender, Events.StiAllowClipboardOperationEventArgs e) => AllowCutOperation?.Invoke(sender, e);

                public static void InvokeAllowCopyOperation(object sender, Events.StiAllowClipboardOperationEventArgs e) => AllowCopyOperation?.Invoke(sender, e);

                public static void InvokeAllowPasteOperation(object sender, Events.StiAllowClipboardOperationEventArgs e) => AllowPasteOperation?.Invoke(sender, e);

                /// <summary>
                /// Occurs before the designer opens the page setup of a page; a handler that shows its own sets Handled.
                /// Returns true when a handler showed it.
                /// </summary>
                public static event HandledEventHandler RunPageSetupInDesigner;

                public static bool InvokeRunPageSetupInDesigner(object sender)
                {
                    var e = new HandledEventArgs();
                    RunPageSetupInDesigner?.Invoke(sender, e);
                    return e.Handled;
                }

                /// <summary>
                /// Occurs before the designer opens a recent file; returns true when a handler opened it (Handled).
                /// </summary>
                public static event HandledEventHandler OpenRecentFileInDesigner;

                public static bool InvokeOpenRecentFileInDesigner(object sender, object recentFile)
                {
                    var e = new HandledEventArgs();
                    OpenRecentFileInDesigner?.Invoke(sender, e);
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
