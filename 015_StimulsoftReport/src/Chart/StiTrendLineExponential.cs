using System;
using System.Linq;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The curve y = a·e^(b·x) nearest to the points with positive values (a line through their logarithms).
    /// </summary>
    public class StiTrendLineExponential : StiTrendLine
    {
        public override Func<double, double> Fit(double[] x, double[] y)
        {
            var points = x.Zip(y, (vx, vy) => new { X = vx, Y = vy }).Where(p => p.Y > 0).ToArray();
            double a, b;
            if (!StiTrendLineLinear.FitLine(points.Select(p => p.X).ToArray(), points.Select(p => Math.Log(p.Y)).ToArray(), out a, out b))
                return null;
            return v => Math.Exp(a + b * v);
        }
    }
}
