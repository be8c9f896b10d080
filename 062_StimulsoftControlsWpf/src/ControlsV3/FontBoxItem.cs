/*
 * The entry type FontBox uses both for font names and for its disabled group headers; it applies
 * its theme when created.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class FontBoxItem : ComboBoxItem, IStiWpfV3Control
    {
        public FontBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.FontBoxItem;
        }
    }
}
