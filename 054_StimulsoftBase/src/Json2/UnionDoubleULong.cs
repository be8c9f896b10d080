/*
 * Both fields sit at offset 0, so u64 reads the raw bits of d.
 */
using System.Runtime.InteropServices;

namespace Stimulsoft.Base.Json2
{
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    internal struct UnionDoubleULong
    {
        [FieldOffset(0)]
        public double d;
        [FieldOffset(0)]
        public ulong u64;
    }
}
