/*
 * An expression editor that supplies its expression, return type, report as object, and a list of
 * functions.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.DraleBex
{
    public interface IStiDbsTypesExpressionEditorDraleBex : IStiEditorDraleBex
    {
        string GetExpression();

        string GetReturnType();

        object GetReport();

        List<string> GetFunctions();
    }
}
