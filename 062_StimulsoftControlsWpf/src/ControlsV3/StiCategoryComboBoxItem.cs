/*
 * A themed combo box item type that loads its theme in the constructor and reports the
 * StiCategoryComboBoxItem control ID.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiCategoryComboBoxItem : ComboBoxItem, IStiWpfV3Control
    {
        public StiCategoryComboBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiCategoryComboBoxItem;
        }
    }
}
