/*
 * Treats two object arrays as equal when their items match in order under default equality, and
 * hashes them structurally so equal arrays share a hash.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Data
{
    #region XArrayEqualityComparer
    public class XArrayEqualityComparer : IEqualityComparer<object[]>
    {
        public bool Equals(object[] x, object[] y)
        {
            return x.SequenceEqual(y);
        }

        public int GetHashCode(object[] x)
        {
            return ((IStructuralEquatable)x).GetHashCode(EqualityComparer<object>.Default);
        }
    }
    #endregion
}
