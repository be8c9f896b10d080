/*
 * Builds one hash from a sequence that stays the same whatever order the elements come in.
 */
using System.Collections.Generic;

namespace Stimulsoft.Data.Helpers
{
    public class StiHashCodeHelper
    {
        public static int GetOrderIndependentHashCode<T>(IEnumerable<T> source)
        {
            var hash = 17;
            foreach (var element in source)
            {
                var h = EqualityComparer<T>.Default.GetHashCode(element);
                // Multiplication is commutative, so hashes 2 and 3 give 17*2*3 = 102 in either
                // order. An empty source yields 17.
                if (h != 0) hash *= h;
            }
            return hash;
        }
    }
}
