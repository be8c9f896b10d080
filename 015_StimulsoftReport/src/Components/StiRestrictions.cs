using System;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Restrictions of a component in the designer.
    /// </summary>
    [Flags]
    public enum StiRestrictions
    {
        #region Fields
        None = 0,
        AllowMove = 1,
        AllowResize = 2,
        AllowSelect = 4,
        AllowChange = 8,
        AllowDelete = 16,
        All = 31
        #endregion
    }
}
