/*
 * A scheduler items control that is updated with a report and its file name, and raises
 * AutoSaveReport through its own delegate type.
 */
namespace Stimulsoft.Base.TaskScheduler
{
    public delegate void StiSchedulerSaveReportEventHandler(object sender, StiSchedulerSaveReportEventArgs e);

    public interface IStiSchedulerItemsControl
    {
        void Update(dynamic report, string reportFileName);

        event StiSchedulerSaveReportEventHandler AutoSaveReport;
    }
}
