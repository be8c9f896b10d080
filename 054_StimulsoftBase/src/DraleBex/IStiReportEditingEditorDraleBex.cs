namespace Stimulsoft.Base.DraleBex
{
    /// <summary>
    /// Does not extend IStiEditorDraleBex; commands arrive as one string instead of through
    /// ApplyValue.
    /// </summary>
    public interface IStiReportEditingEditorDraleBex
    {
        void ApplyCommands(string commands);
    }
}
