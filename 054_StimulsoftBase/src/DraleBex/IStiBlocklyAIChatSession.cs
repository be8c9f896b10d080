/*
 * A chat session that exposes its Blockly editor through BlocklyEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiBlocklyAIChatSession : IStiAIChatSession
    {
        IStiBlocklyEditorDraleBex BlocklyEditor { get; }
    }
}
