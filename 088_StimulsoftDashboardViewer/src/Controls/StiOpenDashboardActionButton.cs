using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiOpenDashboardActionButton : StiActionButton
    {
        #region Methods

        /// <summary>
        /// Shows the open action image.
        /// </summary>
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.Open);
        }
        #endregion

        public StiOpenDashboardActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            ToolTip = Loc.Get("Buttons", "Open");
        }
    }
}
