/*
 * A chat session that exposes an IStiIntTextAndExpressionEditorDraleBex through ExpressionEditor.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiIntTextAndExpressionAIChatSession : IStiAIChatSession
    {
        IStiIntTextAndExpressionEditorDraleBex ExpressionEditor { get; }
    }
}
