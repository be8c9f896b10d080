namespace Stimulsoft.TaskScheduler.Logs
{
    /// <summary>
    /// The kinds of entry of a run log; the name is saved as the "Ident" of each entry and chooses
    /// its class on load.
    /// </summary>
    public enum StiLogItemIdent
    {
        Start,
        GroupActions,
        Action
    }
}
