using System;

namespace Stimulsoft.Report.Wpf.Events
{
    /// <summary>
    /// The data of the event raised when a report is opened in a viewer (StiReportOpenedInViewerEventHandler).
    /// </summary>
    public class StiReportOpenedInViewerEventArgs : EventArgs
    {
    }
}
