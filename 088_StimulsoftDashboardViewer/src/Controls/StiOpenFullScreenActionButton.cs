using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiOpenFullScreenActionButton : StiActionButton
    {
        #region Methods

        /// <summary>
        /// Shows the full-screen action image.
        /// </summary>
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.FullScreen);
        }
        #endregion

        public StiOpenFullScreenActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            ToolTip = Loc.Get("FormViewer", "FullScreen");
        }
    }
}
