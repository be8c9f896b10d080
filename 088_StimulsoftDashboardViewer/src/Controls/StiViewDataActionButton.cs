/*
 * An action button that shows the view-data image, which is reapplied through RefreshImageOrIcon,
 * and takes its tooltip from the localized title of the view-data form.
 */
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiViewDataActionButton : StiActionButton
    {
        #region Methods

        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.ViewData);
        }
        #endregion

        public StiViewDataActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            ToolTip = Loc.Get("FormTitles", "ViewDataForm");
        }
    }
}
