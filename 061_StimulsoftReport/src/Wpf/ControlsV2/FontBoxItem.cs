/*
 * Combo box item used for FontBox entries; outside the designer it loads its V2 theme, and it
 * reports the FontBoxItem ID.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class FontBoxItem : ComboBoxItem, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.FontBoxItem;
        #endregion

        #region Constructors
        public FontBoxItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
