/*
 * Permission bit flags. The combined members add distinct single bits, so each sum equals a
 * bitwise OR; for example, RunView = 0x8 + 0x10 = 0x18.
 */
using System;

namespace ObtaFen
{
    [Flags]
    public enum StiCloudPermissions
    {
        None = 0,
        Create = 0x1,
        Delete = 0x2,
        Modify = 0x4,
        Run = 0x8,
        View = 0x10,

        ModifyView = Modify + View,

        CreateDeleteModifyView = Create + Delete + Modify + View,

        RunView = Run + View,

        All = Create + Delete + Modify + Run + View
    }
}
