#if DASHBOARDS
namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// Provides helpers for displaying element errors.
    /// </summary>
    public static class StiElementErrorHelper
    {
        /// <summary>
        /// Indicates whether expression check is enabled for elements.
        /// </summary>
        public static bool IsExpressionCheckEnabled()
        {
            return StiOptions.Designer.CheckDashboardExpressions != StiDashboardExpressionCheckMode.None;
        }

        /// <summary>
        /// Gets a value indicating whether an error for the element can be displayed.
        /// </summary>
        public static bool IsErrorVisible(IStiElement element)
        {
            if (element?.Report?.IsDesigning != true) return false;
            if (StiOptions.Designer.CheckDashboardExpressions != StiDashboardExpressionCheckMode.All) return false;

            if ((element as IStiTextElement) is IStiTextElement textElement &&
                StiElementExpressionValidator.IsReportParserText(textElement.Text, textElement.Report))
                return false;

            return true;
        }

        public static string NormalizeMessage(string message)
        {
            var result = message?.Trim();
            if (string.IsNullOrEmpty(result)) return result;

            var separatorIndex = result.IndexOfAny(new[] { '\r', '\n' });
            if (separatorIndex >= 0) result = result.Substring(0, separatorIndex).TrimEnd();
            if (string.IsNullOrEmpty(result)) return result;

            if (char.IsLower(result[0]))
                result = char.ToUpperInvariant(result[0]) + result.Substring(1);

            if (!result.EndsWith(".") && !result.EndsWith("!") && !result.EndsWith("?"))
                result += ".";

            return result;
        }
    }
}
#endif
