using Stimulsoft.Base.Meters;

namespace Stimulsoft.Data.Helpers
{
    /// <summary>
    /// The label that the menus and headers of the dashboards show for a meter.
    /// </summary>
    public static class StiLabelHelper
    {
        #region Methods
        /// <summary>
        /// The label of the meter where one is set; else the column its expression reads, without the function and the
        /// data source ("Sum(Orders.Amount)" gives "Amount"), or the expression itself where it is no column's path.
        /// </summary>
        public static string GetLabel(this IStiMeter meter)
        {
            if (meter == null)
                return null;

            if (!string.IsNullOrWhiteSpace(meter.Label))
                return meter.Label;

            var argument = StiExpressionHelper.GetFirstArgumentFromExpression(meter.Expression);
            if (string.IsNullOrWhiteSpace(argument) || !IsPath(argument))
                return meter.Expression;

            var index = argument.LastIndexOf('.');
            return index == -1 ? argument : argument.Substring(index + 1);
        }

        /// <summary>
        /// True for names joined by dots ("Orders.Amount"), with no operators, spaces or calls.
        /// </summary>
        private static bool IsPath(string text)
        {
            foreach (var c in text)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
                    return false;
            }
            return !text.StartsWith(".") && !text.EndsWith(".");
        }
        #endregion
    }
}
