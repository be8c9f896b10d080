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
        }
    }
}
