/*
 * Item container that StiDrillDownParametersListBox creates for each parameter, tying it to its
 * owning list.
 */
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign.Controls
{
    [DesignTimeVisible(false)]
    public sealed class StiDrillDownParametersListBoxItem : StiListBoxItemInternal
    {
        public StiDrillDownParametersListBoxItem(StiListBoxInternal listBox) : base(listBox)
        {
        }
    }
}
