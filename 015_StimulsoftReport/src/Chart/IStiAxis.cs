using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of an axis of the chart.
    /// </summary>
    public interface IStiAxis :
        ICloneable,
        IStiJsonReportObject
    {
        bool AllowApplyStyle { get; set; }

        IStiAxisLabels Labels { get; set; }

        IStiAxisTicks Ticks { get; set; }

        IStiAxisTitle Title { get; set; }

        Color LineColor { get; set; }

        float LineWidth { get; set; }

        StiPenStyle LineStyle { get; set; }

        bool Visible { get; set; }

        IStiAxisArea Area { get; set; }

        StiAxisInfoXF Info { get; set; }

        IStiAxisInteraction Interaction { get; set; }

        bool LogarithmicScale { get; set; }

        StiArrowStyle ArrowStyle { get; set; }
    }
}
