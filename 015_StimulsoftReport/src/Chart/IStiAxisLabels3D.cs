using System;
using System.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    public interface IStiAxisLabels3D :
        ICloneable,
        IStiJsonReportObject
    {
        Font Font { get; set; }

        Color Color { get; set; }

        bool Antialiasing { get; set; }

        string Format { get; set; }
    }
}
