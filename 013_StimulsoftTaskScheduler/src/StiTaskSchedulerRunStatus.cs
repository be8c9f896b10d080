namespace Stimulsoft.TaskScheduler
{
    /// <summary>
    /// The outcome of the last run of a scheduled job: None until it runs, then Success when no
    /// action failed, Failed when all failed (or the job could not be loaded), SuccessWithErrors
    /// for a mix.
    /// </summary>
    public enum StiTaskSchedulerRunStatus
    {
        None,
        Success,
        SuccessWithErrors,
        Failed
    }
}
