/*
 * A chat session that exposes an IStiTypedExpressionEditorDraleBex through ExpressionEditor.
 */
namespace Stimulsoft.Base.DraleBex;

public interface IStiTypedExpressionAIChatSession : IStiAIChatSession
{
    IStiTypedExpressionEditorDraleBex ExpressionEditor { get; }
}
