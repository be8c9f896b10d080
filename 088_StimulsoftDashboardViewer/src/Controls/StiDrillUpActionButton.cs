/*
 * Icon button for drilling up: each image refresh applies the viewer's drill-up image. The
 * constructor sets only a localized tooltip and leaves text, border and alignment to the base
 * class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Viewer.Images;


namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiDrillUpActionButton : StiActionButton
    {
        #region StiButton override

        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.DrillUp);
        }
        #endregion Properties

        public StiDrillUpActionButton(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            ToolTip = Loc.GetCleaned("Dashboard", "DrillUp");
        }
    }
}
