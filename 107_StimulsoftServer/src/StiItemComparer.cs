/*
 * Treats two items as equal when their keys are equal, and treats two nulls as equal. Hash codes
 * follow the key, so hash-based collections group items by key.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public class StiItemComparer : IEqualityComparer<StiItem>
    {
        public bool Equals(StiItem item1, StiItem item2)
        {
            if (item1 == null) return item2 == null;
            if (item2 == null) return false;

            return item1.Key.Equals(item2.Key);
        }

        public int GetHashCode(StiItem item)
        {
            if (item == null) return 0;
            return item.Key.GetHashCode();
        }
    }
}
