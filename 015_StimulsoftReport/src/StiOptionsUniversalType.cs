/*
 * Universal option types; Enum (0) is the only member.
 */
#region Using directives

using System;

#endregion

namespace Stimulsoft.Report
{
    public enum StiOptionsUniversalType
    {
        Enum
    }
}
