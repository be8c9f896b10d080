/*
 * Pairs a column header with a display position, and CompareTo orders instances by ascending
 * DisplayIndex, with equal indexes comparing as 0.
 */
using Stimulsoft.Base;
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiColumnOrderInfo : IComparable<StiColumnOrderInfo>
    {
        public int DisplayIndex { get; set; }

        public string Header { get; set; }

        public int CompareTo(StiColumnOrderInfo obj)
        {
            if (this.DisplayIndex > obj.DisplayIndex) return 1;
            if (this.DisplayIndex < obj.DisplayIndex) return -1;

            return 0;
        }
    }
}
