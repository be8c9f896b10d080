#region using

using System.Drawing;

#endregion

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the chart style interface.
    /// </summary>
    public interface IStiApplyStyleSeries
    {
        #region Methods
        /// <summary>
        /// Takes a Color beside the style, unlike IStiApplyStyle, which takes only the style.
        /// </summary>
        void ApplyStyle(IStiChartStyle style, Color color);
        #endregion
    }
}
