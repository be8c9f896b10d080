namespace Stimulsoft.Report.EditingCommands
{
    /// <summary>
    /// The groups of the AI assistant's commands: a batch with no command of the report itself saves
    /// the undo state of the current page alone.
    /// </summary>
    public enum StiReportEditingCommandGroup
    {
        ReportBase,
        Page
    }
}
