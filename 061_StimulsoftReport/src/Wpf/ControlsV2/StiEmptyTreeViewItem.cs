/*
 * A tree item that differs from StiTreeViewItem only in the V2 control ID it reports.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiEmptyTreeViewItem : StiTreeViewItem
    {
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiEmptyTreeViewItem;
    }
}
