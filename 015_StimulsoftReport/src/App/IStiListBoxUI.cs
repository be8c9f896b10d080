/*
 * List box contract that adds an item orientation to the shared item settings.
 */
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.App
{
    public interface IStiListBoxUI : IStiControlUI, IStiItemUI
    {
        #region Properties
        StiItemOrientation Orientation { get; set; }
        #endregion
    }
}
