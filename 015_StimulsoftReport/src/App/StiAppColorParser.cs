using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.App
{
    /// <summary>
    /// The colors of a component as its expressions give them: where the component keeps an expression for its
    /// ForeColor or BackColor (IStiAppExpressionCollection), the color the expression names takes the place of the
    /// stored one; else, or where the expression names no color, the stored color is given.
    /// </summary>
    public static class StiAppColorParser
    {
        public static Color GetForeColor(object component, Color color, bool processExpression = true)
        {
            return GetColor(component, "ForeColor", color, processExpression);
        }

        public static Color GetBackColor(object component, Color color, bool processExpression = true)
        {
            return GetColor(component, "BackColor", color, processExpression);
        }

        private static Color GetColor(object component, string propName, Color color, bool processExpression)
        {
            if (!processExpression) return color;

            var expression = StiAppExpressionHelper.GetExpressionValue(component, propName);
            if (string.IsNullOrWhiteSpace(expression)) return color;

            try
            {
                var value = StiReportParser.Parse(expression, (component as StiComponent)?.Report, true, null, false)?.Trim();
                if (string.IsNullOrEmpty(value)) return color;

                return value.StartsWith("#")
                    ? ColorTranslator.FromHtml(value)
                    : (Color)new ColorConverter().ConvertFromInvariantString(value);
            }
            catch
            {
                return color;
            }
        }
    }
}
