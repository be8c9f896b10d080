/*
 * A chat session that exposes its event script editor through EventEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiEventScriptAIChatSession : IStiAIChatSession
    {
        IStiEventScriptEditorDraleBex EventEditor { get; }
    }
}
