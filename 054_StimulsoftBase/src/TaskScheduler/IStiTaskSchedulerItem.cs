/*
 * One scheduler item for a report GUID, with name, ID, enabled flag and trigger type; it gives a
 * title and attempts its own deletion.
 */
namespace Stimulsoft.Base.TaskScheduler
{
    public interface IStiTaskSchedulerItem
    {
        string ReportGuid { get; set; }

        string Name { get; set; }

        string ID { get; set; }

        bool Enabled { get; set; }

        StiQuickTriggerType TriggerType { get; set; }

        string GetItemTitle();

        void TryDelete();
    }
}
