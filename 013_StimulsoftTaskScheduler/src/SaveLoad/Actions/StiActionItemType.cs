namespace Stimulsoft.TaskScheduler.SaveLoad.Actions
{
    /// <summary>
    /// The kinds of action of a scheduled job; the name is saved as the "ActionType" of each
    /// action and chooses its class on load.
    /// </summary>
    public enum StiActionItemType
    {
        RunReport,
        SendEmail
    }
}
