using System;
using System.ComponentModel;

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Events by which a program that keeps its reports behind a service (WCF) takes over steps of the WPF designer;
        /// with no handler the designer does the step itself.
        /// </summary>
        public static class WCFService
        {
            /// <summary>
            /// Occurs when the designer opens a report; a handler opens it from its service and sets Handled when it did.
            /// </summary>
            public static event HandledEventHandler WCFOpeningReportInDesigner;

            public static bool WCFOpeningReportInDesignerEventIsUsed => WCFOpeningReportInDesigner != null;

            public static bool InvokeWCFOpeningReportInDesigner(object designer)
            {
                var e = new HandledEventArgs();
                WCFOpeningReportInDesigner?.Invoke(designer, e);
                return e.Handled;
            }

            /// <summary>
            /// Occurs when the designer tests a connection; the handler tests it on its service.
            /// </summary>
            public static event EventHandler<Stimulsoft.Report.WCFService.StiWCFEventArgs> WCFTestConnection;

            public static bool WCFTestConnectionEventIsUsed => WCFTestConnection != null;

            public static void InvokeWCFTestConnection(object sender, object designer, byte[] data) =>
                WCFTestConnection?.Invoke(sender, new Stimulsoft.Report.WCFService.StiWCFEventArgs(designer, data));

            /// <summary>
            /// Occurs when the designer asks for a connection's tables, views and procedures.
            /// </summary>
            public static event EventHandler<Stimulsoft.Report.WCFService.StiWCFEventArgs> WCFBuildObjects;

            public static bool WCFBuildObjectsEventIsUsed => WCFBuildObjects != null;

            public static void InvokeWCFBuildObjects(object sender, object designer, byte[] data) =>
                WCFBuildObjects?.Invoke(sender, new Stimulsoft.Report.WCFService.StiWCFEventArgs(designer, data));

            /// <summary>
            /// Occurs when the designer checks the report.
            /// </summary>
            public static event EventHandler<Stimulsoft.Report.WCFService.StiWCFEventArgs> WCFReportCheck;

            public static bool WCFReportCheckEventIsUsed => WCFReportCheck != null;

            public static void InvokeWCFReportCheck(object sender, object designer, byte[] data) =>
                WCFReportCheck?.Invoke(sender, new Stimulsoft.Report.WCFService.StiWCFEventArgs(designer, data));
        }
    }
}
