/*
 * Icon button for expanding all: each image refresh applies the viewer's expand-all image. Its
 * tooltip is read from the ExpandAll entry of the FormViewer localization section.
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
    public class StiExpandAllActionButton : StiActionButton
    {
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.ExpandAll);
        }
        public StiExpandAllActionButton(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            ToolTip = Loc.Get("FormViewer", "ExpandAll");
        }
    }
}
