/*
 * A chat session that exposes an IStiOnlyExpressionEditorDraleBex through ExpressionEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiOnlyExpressionAIChatSession : IStiAIChatSession
    {
        IStiOnlyExpressionEditorDraleBex ExpressionEditor { get; }
    }
}
