/*
 * A chat session that exposes its connection editor through SqlEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiSqlConnectionAIChatSession : IStiAIChatSession
    {
        IStiSqlConnectionEditorDraleBex SqlEditor { get; }
    }
}
