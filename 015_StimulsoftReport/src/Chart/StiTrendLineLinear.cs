using System;
using System.Linq;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The straight line y = a + b·x nearest to the points.
    /// </summary>
    public class StiTrendLineLinear : StiTrendLine
    {
        public override Func<double, double> Fit(double[] x, double[] y)
        {
            double a, b;
            return FitLine(x, y, out a, out b) ? (v => a + b * v) : null;
        }

        /// <summary>
        /// The least-squares line through the points; false for fewer than two distinct x.
        /// </summary>
        internal static bool FitLine(double[] x, double[] y, out double a, out double b)
        {
            a = b = 0;
            var n = x.Length;
            if (n < 2) return false;

            var meanX = x.Average();
            var meanY = y.Average();
            var sxx = x.Sum(v => (v - meanX) * (v - meanX));
            if (sxx == 0) return false;

            b = x.Zip(y, (vx, vy) => (vx - meanX) * (vy - meanY)).Sum() / sxx;
            a = meanY - b * meanX;
            return true;
        }
    }
}
