using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiRefreshDashboardActionButton : StiActionButton
    {
        #region Methods

        /// <summary>
        /// Shows the refresh action image.
        /// </summary>
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.Refresh);
        }
        #endregion

        public StiRefreshDashboardActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            ToolTip = Loc.Get("PropertyMain", "Refresh");
        }
    }
}
