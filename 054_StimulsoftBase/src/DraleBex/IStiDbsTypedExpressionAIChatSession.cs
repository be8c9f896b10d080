/*
 * A chat session that exposes an IStiDbsTypesExpressionEditorDraleBex through ExpressionEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiDbsTypedExpressionAIChatSession : IStiAIChatSession
    {
        IStiDbsTypesExpressionEditorDraleBex ExpressionEditor { get; }
    }
}
