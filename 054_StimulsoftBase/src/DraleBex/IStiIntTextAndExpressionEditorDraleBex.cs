/*
 * An editor that supplies its expression and the report, typed as object.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiIntTextAndExpressionEditorDraleBex : IStiEditorDraleBex
    {
        string GetExpression();

        object GetReport();
    }
}
