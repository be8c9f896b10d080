using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiResetAllFiltersDashboardActionButton : StiActionButton
    {
        #region Methods

        /// <summary>
        /// Shows the reset-all-filters action image.
        /// </summary>
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.RemoveFilter);
        }
        #endregion

        public StiResetAllFiltersDashboardActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            ToolTip = Loc.Get("Dashboard", "ResetAllFilters");
        }
    }
}
