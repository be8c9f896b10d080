using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    public interface IStiRadarAxisLabels :
        ICloneable,
        IStiJsonReportObject
    {
        bool AllowApplyStyle { get; set; }

        Font Font { get; set; }

        Color Color { get; set; }

        bool Antialiasing { get; set; }

        string TextBefore { get; set; }

        string TextAfter { get; set; }

        StiBrush Brush { get; set; }

        bool DrawBorder { get; set; }

        string Format { get; set; }

        bool RotationLabels { get; set; }

        float Width { get; set; }

        bool WordWrap { get; set; }
    }
}
