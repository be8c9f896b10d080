using System;
using System.Linq;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The curve y = a + b·ln(x) nearest to the points with positive arguments.
    /// </summary>
    public class StiTrendLineLogarithmic : StiTrendLine
    {
        public override Func<double, double> Fit(double[] x, double[] y)
        {
            var points = x.Zip(y, (vx, vy) => new { X = vx, Y = vy }).Where(p => p.X > 0).ToArray();
            double a, b;
            if (!StiTrendLineLinear.FitLine(points.Select(p => Math.Log(p.X)).ToArray(), points.Select(p => p.Y).ToArray(), out a, out b))
                return null;
            return v => v > 0 ? a + b * Math.Log(v) : double.NaN;
        }
    }
}
