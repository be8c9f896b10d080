/*
 * An action button that shows the zoom-in image; RefreshImageOrIcon reapplies it. It sets no
 * tooltip of its own.
 */
using System.Drawing;
using Stimulsoft.Dashboard.Viewer.Images;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiZoomPlusActionButton : StiActionButton
    {
        #region Methods

        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.ZoomPlus);
        }
        #endregion

        public StiZoomPlusActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
        }
    }
}
