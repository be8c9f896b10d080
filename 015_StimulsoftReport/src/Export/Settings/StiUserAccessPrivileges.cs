using System;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// What the user of an encrypted document may do without the owner's password.
    /// </summary>
    [Flags]
    public enum StiUserAccessPrivileges
    {
        None = 0,
        PrintDocument = 1,
        ModifyContents = 2,
        CopyTextAndGraphics = 4,
        AddOrModifyTextAnnotations = 8,
        All = 15
    }
}
