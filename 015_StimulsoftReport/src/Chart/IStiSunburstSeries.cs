using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The series of a sunburst chart: rings of slices, the arguments of each ring nested under those of the ring within
    /// (its plot area is StiSunburstAreaGeom).
    /// </summary>
    public interface IStiSunburstSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject
    {
    }
}
