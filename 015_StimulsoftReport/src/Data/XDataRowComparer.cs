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
            // Each dimension compares its column's value, after the dimension's function; the first
            // difference decides.
            foreach (XDimensionField item in Dimensions)
            {
                var compare = XObjectComparer.Compare(item.GetValue(x[item.DataColumn]), item.GetValue(y[item.DataColumn]), item.Type);

                if (compare != 0) return compare;
            }

            return 0;
        }
    }
    #endregion
}
