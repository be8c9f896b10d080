using System.Runtime.InteropServices;

namespace Stimulsoft.Base.Drawing;

/// <summary>
/// Sequential layout mirrors the native pair of signed word-sized fields passed by value.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct CFRange
{
    /// <summary>Offset in 16-bit code units into the string.</summary>
    public nint Location;

    /// <summary>Length in 16-bit code units.</summary>
    public nint Length;
}
