using System;
using System.Drawing;
using Stimulsoft.Base;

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
    }
}
