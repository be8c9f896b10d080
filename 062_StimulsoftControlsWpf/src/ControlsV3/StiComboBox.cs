/*
 * A themed combo box whose generated item containers are StiComboBoxItem controls; GetV3ID is
 * virtual, so subclasses can report their own control ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiComboBox : ComboBox, IStiWpfV3Control
    {
        public StiComboBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiComboBox;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiComboBoxItem();
        }
    }
}
