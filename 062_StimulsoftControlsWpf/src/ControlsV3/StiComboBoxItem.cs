/*
 * A themed combo box item, the container type that StiComboBox and FontBox generate; Tag1 holds an
 * extra object alongside the standard Tag.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiComboBoxItem : ComboBoxItem, IStiWpfV3Control
    {
        public StiComboBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiComboBoxItem;
        }

        public object Tag1 { get; set; }
    }
}
