/*
 * A chat session that exposes an IStiTextAndExpressionEditorDraleBex through ExpressionEditor.
 */
namespace Stimulsoft.Base.DraleBex;

public interface IStiTextAndExpressionAIChatSession : IStiAIChatSession
{
    IStiTextAndExpressionEditorDraleBex ExpressionEditor { get; }
}
