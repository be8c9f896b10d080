/*
 * An action button that shows the zoom-reset image, reapplied through RefreshImageOrIcon, with a
 * localized "Reset" tooltip.
 */
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiZoomResetActionButton : StiActionButton
    {
        #region Methods

        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.ZoomReset);
        }
        #endregion

        public StiZoomResetActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            // The "&" that marks an access key in button text is removed, since a tooltip would
            // otherwise show it literally.
            ToolTip = Loc.Get("Wizards", "Reset").Replace("&", "");
        }
    }
}
