using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// What the designer may not do with an item of the dictionary.
    /// </summary>
    [Flags]
    public enum StiRestrictionTypes
    {
        None = 0,
        DenyShow = 1,
        DenyEdit = 2,
        DenyDelete = 4,
        DenyMove = 8
    }
}
