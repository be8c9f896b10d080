/*
 * A chat session that exposes its SMTP settings editor through SettingsEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiSmtpSettingsAIChatSession : IStiAIChatSession
    {
        IStiSmtpSettingsEditorDraleBex SettingsEditor { get; }
    }
}
