/*
 * Combinable grid line flags, where All equals Horizontal | Vertical, which is 3.
 */
using System;

namespace Stimulsoft.Form;

[Flags]
public enum StiGridLines
{
    None = 0x0,
    Horizontal = 0x1,
    Vertical = 0x2,
    All = Horizontal | Vertical,
}
