using System;
using System.Collections.Generic;
using System.Data;

namespace Stimulsoft.Report.Data
{
    #region XDataRowComparer
    public class XDataRowComparer : IComparer<DataRow>
    {
        public List<XDimensionField> Dimensions;

        public int Compare(DataRow x, DataRow y)
        {
            // Each dimension compares the whole rows, not a column value, so every pass sees the
            // same inputs.
            foreach (XDimensionField item in Dimensions)
            {
                var compare = XObjectComparer.Compare(x, y, item.Type);

                if (compare != 0) return compare;
            }

            return 0;
        }
    }
    #endregion
}
