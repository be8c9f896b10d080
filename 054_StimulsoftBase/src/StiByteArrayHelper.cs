/*
 * Joins two byte arrays end to end.
 */
using System.Linq;

namespace Stimulsoft.Base
{
    public static class StiByteArrayHelper
    {
        public static byte[] Split(byte[] a1, byte[] a2)
        {
            // If either side is null, the other array itself is returned, not a copy; otherwise a
            // new array holds a1 followed by a2.
            if (a1 == null)
            {
                return a2;
            }

            if (a2 == null)
            {
                return a1;
            }

            return a1.Concat(a2).ToArray();
        }
    }
}
