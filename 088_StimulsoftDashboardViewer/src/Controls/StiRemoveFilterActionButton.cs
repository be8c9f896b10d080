using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiRemoveFilterActionButton : StiActionButton
    {
        #region Methods

        /// <summary>
        /// Shows the remove-filter action image.
        /// </summary>
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.RemoveFilter);
        }
        #endregion

        public StiRemoveFilterActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            ToolTip = Loc.Get("Dashboard", "RemoveFilter");
        }
    }
}
