/*
 * Contract for any object that holds an array of colors for series.
 */
using System.Drawing;

namespace Stimulsoft.Report.Dashboard;

public interface IStiSeriesColors
{
    #region Properties
    public Color[] SeriesColors { get; set; }
    #endregion
}
