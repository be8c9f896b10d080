using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Data.Helpers;

namespace Stimulsoft.Data.Comparers
{
    /// <summary>
    /// Two arrays are equal when they have the same length and equal items at each index; null
    /// and DBNull count as the same empty value.
    /// </summary>
    public class StiArrayEqualityComparer : IEqualityComparer<object[]>
    {
        #region Methods
        public bool Equals(object[] x, object[] y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if (x == null || y == null || x.Length != y.Length)
                return false;

            for (var index = 0; index < x.Length; index++)
            {
                if (!object.Equals(Normalize(x[index]), Normalize(y[index])))
                    return false;
            }

            return true;
        }

        public int GetHashCode(object[] obj)
        {
            if (obj == null)
                return 0;

            return StiHashCodeHelper.GetOrderIndependentHashCode(obj.Select(Normalize));
        }

        private static object Normalize(object value)
        {
            return value == DBNull.Value ? null : value;
        }
        #endregion
    }
}
