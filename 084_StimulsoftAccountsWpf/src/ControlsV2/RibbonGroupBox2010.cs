/*
 * Group box for ribbon layouts. Outside the designer it loads its look from the shared account
 * theme, and through IStiAccountV2Control it reports a fixed control ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonGroupBox2010 : GroupBox, IStiAccountV2Control
    {
        #region Drawing
        public RibbonGroupBox2010()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }
        #endregion

        #region IStiAccountV2Control
        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.RibbonGroupBox2010;
        }
        #endregion
    }
}
