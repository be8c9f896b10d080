using System;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// No trend line is drawn.
    /// </summary>
    public class StiTrendLineNone : StiTrendLine
    {
        public override Func<double, double> Fit(double[] x, double[] y)
        {
            return null;
        }
    }
}
