/*
 * A chat session that also exposes an IPriviVelQueryEditorDraleBex through SqlEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IPriviVelQueryAIChatSession : IStiAIChatSession
    {
        IPriviVelQueryEditorDraleBex SqlEditor { get; }
    }
}
