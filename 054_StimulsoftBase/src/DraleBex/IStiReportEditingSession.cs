namespace Stimulsoft.Base.DraleBex
{
    /// <summary>
    /// The chat session that edits a whole report; its commands go back through the
    /// IStiReportEditingEditorDraleBex given to StiAIAssistantCreator.GetReportEditingSession.
    /// </summary>
    public interface IStiReportEditingSession : IStiAIChatSession
    {
    }
}
