/*
 * Bit flags: All (3) combines Objects (1) and Arrays (2), and Auto is 4.
 */
using System;

namespace Stimulsoft.Base.Json
{
    [Flags]
    public enum TypeNameHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        All = 3,
        Auto = 4
    }
}
