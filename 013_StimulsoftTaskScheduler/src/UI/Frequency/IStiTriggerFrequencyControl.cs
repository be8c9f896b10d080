using Stimulsoft.TaskScheduler.SaveLoad;

namespace Stimulsoft.TaskScheduler.UI.Frequency
{
    /// <summary>
    /// The editor of one frequency of a scheduled job: it shows the job's schedule, writes it back
    /// and makes the trigger that the job is registered with.
    /// </summary>
    public interface IStiTriggerFrequencyControl
    {
        StiTrigger GetTrigger();

        void ApplyData(StiTaskSchedulerItem taskSchedulerItem);

        void InitData(StiTaskSchedulerItem schedulerItem);
    }
}
