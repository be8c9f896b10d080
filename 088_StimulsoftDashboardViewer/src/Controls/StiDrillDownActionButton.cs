/*
 * An action button that shows the DrillDown image, with a drill-down tooltip taken from the
 * localized Dashboard strings through Loc.GetCleaned.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiDrillDownActionButton : StiActionButton
    {
        public override void RefreshImageOrIcon()
        {
            this.SetImageOrIcon(StiDashboardViewerImages.Actions.DrillDown);
        }

        public StiDrillDownActionButton(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            this.ToolTip = Loc.GetCleaned("Dashboard", "DrillDown");
        }
    }
}
