/*
 * Bit flags for border sides that combine with bitwise OR, so All sets all four bits and equals
 * 15.
 */
using System;

namespace Stimulsoft.Form;

[Flags]
public enum StiBorderSides
{
    None = 0x0,
    Top = 0x1,
    Left = 0x2,
    Right = 0x4,
    Bottom = 0x8,
    All = Top | Left | Right | Bottom,
}
