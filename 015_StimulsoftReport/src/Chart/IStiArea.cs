using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the plot area of the chart.
    /// </summary>
    public interface IStiArea :
        ICloneable,
        IStiJsonReportObject
    {
        IStiChart Chart { get; set; }

        StiAreaCoreXF Core { get; set; }

        /// <summary>
        /// Indicates whether the chart style may overwrite the area's appearance.
        /// </summary>
        bool AllowApplyStyle { get; set; }

        bool ColorEach { get; set; }

        bool ShowShadow { get; set; }

        Color BorderColor { get; set; }

        float BorderThickness { get; set; }

        StiBrush Brush { get; set; }

        Type GetDefaultSeriesType();

        Type[] GetSeriesTypes();

        Type GetDefaultSeriesLabelsType();

        /// <summary>
        /// Whether the series labels of the given type fit this area (the chart wizard offers only those).
        /// </summary>
        bool CheckInLabelsTypes(Type type);
    }
}
