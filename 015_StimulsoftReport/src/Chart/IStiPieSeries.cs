using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    public interface IStiPieSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiFontIconsSeries,
        IStiSeriesBorderThickness,
        IStiAllowApplyBorderColor,
        IStiAllowApplyBrush,
        IStiShowZerosSeries
    {
        /// <summary>
        /// Gets or sets the angle in degrees at which the first slice starts.
        /// </summary>
        float StartAngle { get; set; }

        Color BorderColor { get; set; }

        StiBrush Brush { get; set; }

        bool Lighting { get; set; }

        /// <summary>
        /// Gets or sets the diameter of the pie; 0 lets the area choose it.
        /// </summary>
        float Diameter { get; set; }

        /// <summary>
        /// Gets or sets how far cut slices move out of the pie.
        /// </summary>
        float Distance { get; set; }
    }
}
