/*
 * Flags enum of four single-bit privileges that callers can combine.
 */
using System;

namespace Stimulsoft.Report.NetCore.Export
{
    [Flags]
    public enum StiUserAccessPrivileges
    {
        None = 0,
        PrintDocument = 1,
        ModifyContents = 2,
        CopyTextAndGraphics = 4,
        AddOrModifyTextAnnotations = 8,
        /// <summary>
        /// All is the union of every bit: 1 | 2 | 4 | 8 = 15.
        /// </summary>
        All = 15
    }
}
