namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// When a form of a report is shown: before the report is rendered or after it.
    /// </summary>
    public enum StiFormStartMode
    {
        OnStart,
        OnEnd
    }
}
