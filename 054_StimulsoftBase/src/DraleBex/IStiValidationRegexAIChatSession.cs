namespace Stimulsoft.Base.DraleBex
{
    /// <summary>
    /// The chat session that helps write the validation regex of a variable; it works through the
    /// IStiValidationRegexEditorDraleBex given to StiAIAssistantCreator.GetValidationRegexSession.
    /// </summary>
    public interface IStiValidationRegexAIChatSession : IStiAIChatSession
    {
    }
}
