using System;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Tells which property of a control of a report form changed, so that the window that shows it follows.
    /// </summary>
    public class StiReportControlUpdateEventArgs : EventArgs
    {
        public string PropertyName { get; }

        public StiReportControlUpdateEventArgs(string propertyName)
        {
            this.PropertyName = propertyName;
        }
    }
}
