/*
 * Computes a variable's default text by evaluating its stored expression with the report parser.
 * If evaluation throws, it falls back to the report's current value for that variable name.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;


namespace Stimulsoft.Report.Viewer.Avalonia.Parameters;
internal static class StiParameterHelper
{
    #region Methods
    public static string? ParseVariableExpression(
        StiVariable variable,
        StiReport report,
        string? defaultValue)
    {
        try
        {
            // The parser evaluates against a component, so a temporary text component is attached
            // to the report's first page.
            var text = new StiText
            {
                Name = "**VariableRequestFromUser**",
                Page = report.Pages[0]
            };
            // Braces make the parser treat the stored value as an expression. A null result
            // replaces the passed default with null.
            defaultValue = StiParser.ParseTextValue(
                $"{{{variable.Value}}}",
                text)?.ToString();
        }
        catch
        {
            if (report[variable.Name] != null)
                defaultValue = report[variable.Name]?.ToString();
        }

        return defaultValue;
    }

    #endregion
}
