using System;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Modes of shifting a component when components above it grow or shrink.
    /// </summary>
    [Flags]
    public enum StiShiftMode
    {
        #region Fields
        None = 0,
        IncreasingSize = 1,
        DecreasingSize = 2,
        OnlyInWidthOfComponent = 4,
        All = 7
        #endregion
    }
}
