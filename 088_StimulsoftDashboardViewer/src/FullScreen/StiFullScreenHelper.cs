/*
 * Base for the full-screen helpers: holds the viewer they act on and the IsActivated flag their
 * Show and Close check and set.
 */
namespace Stimulsoft.Dashboard.Viewer.FullScreen
{
    public abstract class StiFullScreenHelper
    {
        #region Properties

        public bool IsActivated { get; set; }

        public Viewer.StiDashboardViewerControl Viewer { get; }

        #endregion

        #region Constructors

        public StiFullScreenHelper(Viewer.StiDashboardViewerControl viewer)
        {
            this.Viewer = viewer;
        }

        #endregion
    }
}
