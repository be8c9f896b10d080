using System;
using System.Diagnostics;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Logs errors raised while an expression of a report is parsed or calculated.
    /// </summary>
    public static class StiExpressionLogHelper
    {
        #region Methods
        /// <summary>
        /// Writes the error with the component and the property whose expression raised it into the
        /// trace log.
        /// Errors are passed on to the caller unless StiOptions.Engine.HideExceptions is set.
        /// </summary>
        public static StiExpressionLogResult LogExpression(this Exception ex, StiComponent component, string propertyName)
        {
            Trace.WriteLine($"Expression of '{component?.Name}.{propertyName}': {ex.Message}");

            return new StiExpressionLogResult(!StiOptions.Engine.HideExceptions);
        }

        /// <summary>
        /// Writes the error with the chart, the series and the property whose expression raised it into the trace log.
        /// </summary>
        public static StiExpressionLogResult LogSeriesExpression(this Exception ex, StiComponent chart, string seriesName, string propertyName)
        {
            return ex.LogExpression(chart, $"{seriesName}.{propertyName}");
        }
        #endregion
    }
}
