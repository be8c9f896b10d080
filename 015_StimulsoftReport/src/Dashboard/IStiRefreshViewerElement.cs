/*
 * Adds one flag, AllowRefreshControl, to the refresh-control contract it extends.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard;

public interface IStiRefreshViewerElement : IStiRefreshAppControl
{
    #region Properties
    public bool AllowRefreshControl { get; set; }
    #endregion
}
