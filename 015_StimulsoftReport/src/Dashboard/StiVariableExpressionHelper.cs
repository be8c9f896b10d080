using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Finds the variable that the expression of an element's meter names alone ("Region" or "{Region}"): a control
    /// bound so sets the variable instead of filtering the data.
    /// </summary>
    public static class StiVariableExpressionHelper
    {
        #region Methods
        public static IStiAppVariable GetVariableSpecifiedAsExpression(IStiElement element, string expression)
        {
            var name = expression?.Trim().TrimStart('{').TrimEnd('}').Trim();
            if (string.IsNullOrEmpty(name))
                return null;

            var report = (element as StiComponent)?.Report;
            return report?.Dictionary?.Variables?.Cast<Dictionary.StiVariable>().FirstOrDefault(v => v.Name == name);
        }

        public static bool IsVariableSpecifiedAsExpression(IStiElement element, string expression)
        {
            return GetVariableSpecifiedAsExpression(element, expression) != null;
        }
        #endregion
    }
}
