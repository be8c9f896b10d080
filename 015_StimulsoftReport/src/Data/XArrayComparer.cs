/*
 * Orders key arrays by comparing position i under the i-th dimension's type and stopping at the
 * first difference. Arrays must hold at least as many items as Dimensions.
 */
using System.Collections.Generic;

namespace Stimulsoft.Report.Data
{
    #region XArrayComparer
    public class XArrayComparer : IComparer<object[]>
    {
        public List<XDimensionField> Dimensions;

        public int Compare(object[] x, object[] y)
        {
            int i = 0;

            foreach (XDimensionField item in Dimensions)
            {
                var compare = XObjectComparer.Compare(x[i], y[i], item.Type);

                if (compare != 0) return compare;

                i++;
            }

            return 0;
        }
    }
    #endregion
}
