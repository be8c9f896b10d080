/*
 * An editor that supplies its expression, script language, return type and a dynamic report;
 * ExpressionType says which kind it edits.
 */
namespace Stimulsoft.Base.DraleBex;

public interface IStiTypedExpressionEditorDraleBex : IStiEditorDraleBex
{
    string GetExpression();

    string GetScriptLanguage();

    dynamic GetReport();

    string GetReturnType();

    StiTypedExpressionAIType ExpressionType { get; }
}
