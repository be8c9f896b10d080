/*
 * An action button that shows the zoom-out image; RefreshImageOrIcon reapplies it. It sets no
 * tooltip of its own.
 */
using System.Drawing;
using Stimulsoft.Dashboard.Viewer.Images;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiZoomMinusActionButton : StiActionButton
    {
        #region Methods

        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.ZoomMinus);
        }
        #endregion

        public StiZoomMinusActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
        }
    }
}
