/*
 * Viewer refresh modes: DataOnly (0, the default) or Full.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiViewerRefreshingMode
    {
        DataOnly,

        Full
    }
}
