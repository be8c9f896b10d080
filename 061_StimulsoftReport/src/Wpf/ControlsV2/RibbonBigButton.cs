/*
 * Push button that reports its V2 control ID and, outside a designer, applies its theme in the
 * default mode.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonBigButton : Button, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonBigButton;
        #endregion

        public RibbonBigButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
