using System.Linq;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// The values of a sparkline of a cell as numbers (a value that is no number counts as 0).
    /// </summary>
    internal static class StiSparklinesCellPainterHelper
    {
        internal static decimal[] ToDecimals(System.Collections.IEnumerable values)
        {
            return values?.Cast<object>().Select(v => StiValueHelper.TryToDecimal(v)).ToArray() ?? new decimal[0];
        }
    }
}
