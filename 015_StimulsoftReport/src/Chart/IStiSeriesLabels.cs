using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the labels drawn for the values of the series.
    /// </summary>
    public interface IStiSeriesLabels :
        ICloneable,
        IStiJsonReportObject
    {
        IStiChart Chart { get; set; }

        bool AllowApplyStyle { get; set; }

        bool Visible { get; set; }

        Font Font { get; set; }

        Color LabelColor { get; set; }

        Color BorderColor { get; set; }

        StiBrush Brush { get; set; }

        bool Antialiasing { get; set; }

        string Format { get; set; }

        StiSeriesLabelsCoreXF Core { get; set; }
    }
}
