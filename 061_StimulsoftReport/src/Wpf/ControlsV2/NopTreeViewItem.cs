/*
 * A tree item with no behavior of its own beyond reporting its V2 control ID; theming comes from
 * StiTreeViewItem.
 */
using Stimulsoft.Report.Wpf.Images;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class NopTreeViewItem : StiTreeViewItem, IStiWpfV2Control
    {
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.NopTreeViewItem;

        #region Methods
        public NopTreeViewItem()
        {
        }
        #endregion
    }
}
