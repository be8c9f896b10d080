using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a control of a report form.
    /// </summary>
    public interface IStiReportControl
    {
        /// <summary>
        /// Returns the event that a double click on the control opens in the designer.
        /// </summary>
        StiEvent GetDefaultEvent();
    }
}
