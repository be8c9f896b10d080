using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of the series whose arguments are numbers placed on the X axis.
    /// </summary>
    public interface IStiScatterSeries :
        IStiBaseLineSeries,
        IStiSeries,
        ICloneable,
        IStiJsonReportObject
    {
    }
}
