/*
 * A chat session that exposes its format editor through TextFormatEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiTextFormatAIChatSession : IStiAIChatSession
    {
        IStiTextFormatEditorDraleBex TextFormatEditor { get; }
    }
}
