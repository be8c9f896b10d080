/*
 * An editor that supplies its expression, script language and the report object.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiTextAndExpressionEditorDraleBex : IStiEditorDraleBex
    {
        string GetExpression();

        string GetScriptLanguage();

        object GetReport();
    }
}
